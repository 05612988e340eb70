/// <summary>
/// Line drawing styles, numbered from zero for Solid to six for Groove.
/// </summary>
internal enum LineStyle
{
    Solid = 0,
    Dashed = 1,
    Dotted = 2,
    DashDot = 3,
    DashDotDot = 4,
    Double = 5,
    Groove = 6
}
