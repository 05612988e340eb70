/// <summary>
/// None is zero and means no unit is set; add new units at the end to keep stored values stable.
/// </summary>
internal enum CssUnit
{
    /// <summary>
    /// Value not set.
    /// </summary>
    None,
    /// <summary>
    /// Percent measuring unit.
    /// </summary>
    Percent,
    /// <summary>
    /// Measurement relative to font size.
    /// </summary>
    EM,
    /// <summary>
    /// Measurement relative to height of 'x' glyph.
    /// </summary>
    EX,
    /// <summary>
    /// Value in pixels.
    /// </summary>
    PX,
    GD,
    /// <summary>
    /// Measurement relative to root element font size.
    /// </summary>
    REM,
    /// <summary>
    /// Measure relative to 1/100 width of the viewport.
    /// </summary>
    VW,
    /// <summary>
    /// Measure relative to 1/100 height of the viewport.
    /// </summary>
    VH,
    /// <summary>
    /// Measure relative to 1/100 smallest dimension of the viewport.
    /// </summary>
    VM,
    /// <summary>
    /// Measure relative to '0' glyph width.
    /// </summary>
    CH,
    /// <summary>
    /// Value in millimeters.
    /// </summary>
    MM,
    /// <summary>
    /// Value in centimeters.
    /// </summary>
    CM,
    /// <summary>
    /// Value in inches.
    /// </summary>
    IN,
    /// <summary>
    /// Value in points.
    /// </summary>
    PT,
    /// <summary>
    /// Value in picas.
    /// </summary>
    PC,
    /// <summary>
    /// Value in degree.
    /// </summary>
    DEG,
    /// <summary>
    /// Value in gradians.
    /// </summary>
    GRAD,
    /// <summary>
    /// Value in radians.
    /// </summary>
    RAD,
    /// <summary>
    /// Value in turns.
    /// </summary>
    TURN,
    /// <summary>
    /// Value in milliseconds.
    /// </summary>
    MS,
    /// <summary>
    /// Value in seconds.
    /// </summary>
    S,
    /// <summary>
    /// Value in hertz.
    /// </summary>
    Hz,
    /// <summary>
    /// Value in kilohertz.
    /// </summary>
    kHz,
}
