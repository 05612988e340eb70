/// <summary>
/// Text direction values: LeftToRight is 0 and RightToLeft is 1.
/// </summary>
internal enum TextDirection : int
{
    LeftToRight = 0,
    RightToLeft = 1,
}
