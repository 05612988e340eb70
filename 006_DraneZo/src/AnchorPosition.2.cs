/// <summary>
/// Names the four corners as values 0 to 3, so default(AnchorPosition) is BottomLeft.
/// </summary>
internal enum AnchorPosition : int
{
    BottomLeft = 0,
    TopLeft = 1,
    BottomRight = 2,
    TopRight = 3
}
