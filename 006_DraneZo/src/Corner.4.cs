/// <summary>
/// Names the four corners of a rectangle; BottomLeft is zero, so a default Corner is BottomLeft.
/// </summary>
internal enum Corner
{
    BottomLeft,
    TopLeft,
    BottomRight,
    TopRight,
}
