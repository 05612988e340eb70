/// <summary>
/// Chooses between block and line display for an element.
/// </summary>
internal enum DisplayMode : int
{
    Block = 0,
    Line = 1,
}
