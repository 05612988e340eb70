/// <summary>
/// Seven fill styles numbered in sequence, from HOLLOW at 0 to INTERPOLATED at 6.
/// </summary>
internal enum FillStyle
{
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6
}
