/// <summary>
/// Seven fill kinds numbered from 0; HOLLOW is 0 and therefore the default value.
/// </summary>
enum FillPattern
{
    HOLLOW,
    SOLID,
    PATTERN,
    HATCH,
    EMPTY,
    GEOMETRIC_PATTERN,
    INTERPOLATED
}
