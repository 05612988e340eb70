using System.Drawing;

/// <summary>
/// Members take implicit values counting up from None = 0, so inserting one shifts every later
/// value.
/// </summary>
internal enum CssUnit
{
    None,
    Percent,
    Em,
    Ex,
    Px,
    Grid,
    /// <summary>
    /// Font size of the root element.
    /// </summary>
    REM,
    /// <summary>
    /// Percent of the viewport width.
    /// </summary>
    Vw,
    /// <summary>
    /// Percent of the viewport height.
    /// </summary>
    Vh,
    Vmin,
    /// <summary>
    /// Width of the advance measure of the glyph.
    /// </summary>
    Ch,
    Mm,
    Cm,
    Inch,
    Point,
    Pica,
    Degree,
    GRAD,
    Radian,
    TURN,
    Millisecond,
    Second,
    Hertz,
    KiloHertz
}
