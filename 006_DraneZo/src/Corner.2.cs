/// <summary>
/// Rectangle corners numbered left side first, bottom before top on each side.
/// </summary>
internal enum Corner : int {
    BottomLeft = 0,
    TopLeft = 1,
    BottomRight = 2,
    TopRight = 3,
}
