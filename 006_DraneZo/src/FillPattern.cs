/// <summary>
/// Seven fill styles; HOLLOW is 0, so it is what a default FillPattern holds.
/// </summary>
internal enum FillPattern
{
    HOLLOW,
    SOLID,
    PATTERN,
    HATCH,
    EMPTY,
    GEOMETRIC_PATTERN,
    INTERPOLATED
}
