/// <summary>
/// HOLLOW is zero, so an unset value reads as HOLLOW.
/// </summary>
internal enum BrushKind
{
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6
}
