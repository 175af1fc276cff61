/// <summary>
/// Names parse stages in order; Start is zero and so the default.
/// </summary>
internal enum ParseStep
{
    Start = 0,
    Middle = 1,
    Finish = 2,
    Done = 3,
}
