/// <summary>
/// Holds the literal/length and distance decoding trees one compressed block uses.
/// </summary>
internal sealed class HuffmanTrees
{
    internal HuffmanNode LengthTree;
    internal HuffmanNode DistanceTree;
}
