/// <summary>
/// Four corners coded so that Right adds 2 and Top adds 1, for example TopRight = 2 + 1 = 3.
/// </summary>
internal enum Alignment2
{
    BottomLeft = 0,
    TopLeft = 1,
    BottomRight = 2,
    TopRight = 3,
}
