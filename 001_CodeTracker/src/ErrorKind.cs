/// <summary>
/// Lists error categories; None is zero and so the default.
/// </summary>
internal enum ErrorKind
{
    None = 0,
    Invalid = 1,
    Truncated = 2,
    Overflow = 3,
}
