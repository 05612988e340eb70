/// <summary>
/// Vertical alignment modes; Automatic is zero, so a default value means Automatic.
/// </summary>
internal enum VerticalAlignment2
{
    Automatic,
    Top,
    Center,
    Baseline,
    Bottom,
}
