/// <summary>
/// Enumeration of seven fill styles, numbered 0 through 6 without gaps.
/// </summary>
internal enum FillStyle2 : int
{
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6
}
