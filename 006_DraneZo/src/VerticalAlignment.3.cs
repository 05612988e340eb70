/// <summary>
/// Vertical alignment from Automatic at 0 to Bottom at 4, so Automatic is the default.
/// </summary>
internal enum VerticalAlignment
{
    Automatic = 0,
    Top = 1,
    Center = 2,
    Baseline = 3,
    Bottom = 4
}
