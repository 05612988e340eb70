/// <summary>
/// The four screen corners: the left corners are 0 and 1, the right corners are 2 and 3, and the
/// bottom corner comes before the top on each side.
/// </summary>
internal enum ScreenCorner : int
{
    BottomLeft = 0,
    TopLeft = 1,
    BottomRight = 2,
    TopRight = 3,
}
