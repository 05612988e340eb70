/// <summary>
/// Four corners numbered 0 to 3, so BottomLeft is the default value.
/// </summary>
internal enum Corner
{
    BottomLeft,
    TopLeft,
    BottomRight,
    TopRight
}
