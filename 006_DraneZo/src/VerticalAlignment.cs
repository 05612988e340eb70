/// <summary>
/// Vertical placement: automatic by default, or top, center, baseline or bottom.
/// </summary>
internal enum VerticalAlignment : int {
    Automatic = 0,
    Top = 1,
    Center = 2,
    Baseline = 3,
    Bottom = 4,
}
