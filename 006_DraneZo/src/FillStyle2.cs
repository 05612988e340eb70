/// <summary>
/// Fill styles with explicit codes from zero to six, running from HOLLOW to INTERPOLATED.
/// </summary>
internal enum FillStyle2
{
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6
}
