/// <summary>
/// Eight unit categories starting at one; zero matches no named member.
/// </summary>
internal enum UnitKind
{
    FontRelative = 1,
    ViewportRelative = 2,
    Length = 3,
    Angle = 4,
    Time = 5,
    Frequency = 6,
    Resolution = 7,
    Percentage = 8,
}
