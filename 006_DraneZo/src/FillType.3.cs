/// <summary>
/// Lists fill styles numbered zero to six, and HOLLOW is the default value.
/// </summary>
internal enum FillType
{
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6,
}
