/// <summary>
/// Fill modes with explicit int values 0 through 6, so casts to and from int follow exactly these
/// numbers.
/// </summary>
internal enum FillStyle : int
{
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6,
}
