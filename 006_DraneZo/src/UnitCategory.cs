/// <summary>
/// Values start at 1, so zero matches no category.
/// </summary>
internal enum UnitCategory
{
    FontRelative = 1,
    ViewportRelative = 2,
    Length = 3,
    Angle = 4,
    Time = 5,
    Frequency = 6,
    Resolution = 7,
    Percentage = 8
}
