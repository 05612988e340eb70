/// <summary>
/// Four alignment choices; Center holds the value zero, so it is the default.
/// </summary>
enum Alignment
{
    Center = 0,
    LeftJustified = 1,
    RightJustified = 2,
    FullyJustified = 3
}
