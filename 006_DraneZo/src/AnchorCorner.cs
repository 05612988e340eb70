/// <summary>
/// Names the four corners so that adding 1 means top and adding 2 means right, which makes TopRight
/// 3.
/// </summary>
internal enum AnchorCorner
{
    BottomLeft = 0,

    TopLeft = 1,

    BottomRight = 2,

    TopRight = 3
}
