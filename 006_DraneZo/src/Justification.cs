/// <summary>
/// Justification values, where 0 means centered text.
/// </summary>
internal enum Justification : int
{
    Center = 0,
    LeftJustified = 1,
    RightJustified = 2,
    FullyJustified = 3,
}
