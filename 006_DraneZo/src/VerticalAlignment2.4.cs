/// <summary>
/// Vertical alignment values 0 to 4, with Automatic as the default zero.
/// </summary>
internal enum VerticalAlignment2
{
    Automatic = 0,
    Top = 1,
    Center = 2,
    Baseline = 3,
    Bottom = 4,
}
