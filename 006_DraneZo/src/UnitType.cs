/// <summary>
/// Unit categories numbered from one, so default(UnitType) matches no name.
/// </summary>
internal enum UnitType : int {
    FontRelative = 1,
    ViewportRelative = 2,
    Length = 3,
    Angle = 4,
    Time = 5,
    Frequency = 6,
    Resolution = 7,
    Percentage = 8,
}
