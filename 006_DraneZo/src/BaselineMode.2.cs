/// <summary>
/// Selects one of seven text baseline positions, numbered 0 through 6.
/// </summary>
internal enum BaselineMode : int {
    NormalVertical = 0,
    Top = 1,
    Cap = 2,
    Half = 3,
    Base = 4,
    Bottom = 5,
    ContinuousVertical = 6
}
