/// <summary>
/// Two-value integer enum that chooses between Block (0) and Line (1).
/// </summary>
internal enum DisplayMode : int
{
    Block = 0,
    Line = 1,
}
