using System.ComponentModel;

/// <summary>
/// Represents CSS unit of measurement.
/// </summary>
[hod]
internal enum CssUnit2
{
    /// <summary>
    /// Represents a plain number.
    /// </summary>
    [Description("")]
    Number,

    /// <summary>
    /// Represents a measurement in percentage.
    /// </summary>
    [Description("%")]
    Percent,

    /// <summary>
    /// Represents a measurement in number of "m" characters in the font associated with current element.
    /// </summary>
    [Description("em")]
    Ems,

    /// <summary>
    /// Represents a measurement in number of "x" characters in the font associated with current element.
    /// </summary>
    [Description("ex")]
    Exs,

    /// <summary>
    /// Represents a pixel measurement.
    /// </summary>
    [Description("px")]
    Px,

    /// <summary>
    /// Represents a centimeter measurement.
    /// </summary>
    [Description("cm")]
    Cm,

    /// <summary>
    /// Represents a millimeter measurement.
    /// </summary>
    [Description("mm")]
    Mm,

    /// <summary>
    /// Represents a inch measurement.
    /// </summary>
    [Description("in")]
    In,

    /// <summary>
    /// Represents a point measurement.
    /// </summary>
    [Description("pt")]
    Pt,

    /// <summary>
    /// Represents a pica measurement.
    /// </summary>
    [Description("pc")]
    Pc,

    /// <summary>
    /// Represents a degree measurement.
    /// </summary>
    [Description("deg")]
    Deg,

    /// <summary>
    /// Represents a radian measurement.
    /// </summary>
    [Description("rad")]
    Rad,

    /// <summary>
    /// Represents a grad measurement.
    /// </summary>
    [Description("grad")]
    Grad,
    /// <summary>
    /// Represents a ms measurement.
    /// </summary>
    [Description("ms")]
    Ms,
    /// <summary>
    /// Represents a s measurement.
    /// </summary>
    [Description("s")]
    S,
    /// <summary>
    /// Represents a Hz measurement.
    /// </summary>
    [Description("Hz")]
    Hz,
    /// <summary>
    /// Represents a kHz measurement.
    /// </summary>
    [Description("kHz")]
    Khz,
    /// <summary>
    /// Represents a dpi measurement.
    /// </summary>
    [Description("dpi")]
    Dpi,
    /// <summary>
    /// Represents a dpcm measurement.
    /// </summary>
    [Description("dpcm")]
    Dpcm,
    /// <summary>
    /// Represents a dppx measurement.
    /// </summary>
    [Description("dppx")]
    Dppx
}
