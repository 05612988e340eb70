/// <summary>
/// Lists seven vertical alignment modes, running from normal and top through cap, half, base and
/// bottom to continuous.
/// </summary>
internal enum VerticalAlignmentKind
{
    NormalVertical = 0,
    Top = 1,
    Cap = 2,
    Half = 3,
    Base = 4,
    Bottom = 5,
    ContinuousVertical = 6,
}
