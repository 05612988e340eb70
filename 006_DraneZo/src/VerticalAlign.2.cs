/// <summary>
/// Vertical alignment choices, with Automatic as zero and thus the default.
/// </summary>
internal enum VerticalAlign
{
    Automatic = 0,
    Top = 1,
    Center = 2,
    Baseline = 3,
    Bottom = 4,
}
