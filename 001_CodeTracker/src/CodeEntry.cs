/// <summary>
/// Holds a code value and its bit length, used to build decoding trees.
/// </summary>
internal struct CodeEntry
{
    public int Value;
    public int Length;
}
