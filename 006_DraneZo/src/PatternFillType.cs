/// <summary>
/// Fill styles numbered 0 to 6, from hollow and solid through pattern and hatch to interpolated.
/// </summary>
internal enum PatternFillType
{
    HOLLOW = 0,

    SOLID = 1,

    PATTERN = 2,

    HATCH = 3,

    EMPTY = 4,

    GEOMETRIC_PATTERN = 5,

    INTERPOLATED = 6
}
