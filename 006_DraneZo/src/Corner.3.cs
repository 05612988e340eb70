/// <summary>
/// Rectangle corners: bit 0 set means top and bit 1 set means right, so TopRight is 3.
/// </summary>
internal enum Corner
{
    BottomLeft = 0,

    TopLeft = 1,

    BottomRight = 2,

    TopRight = 3
}
