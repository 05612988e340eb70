internal enum CssUnit
{
    /// <summary>
    /// Treat values as points.
    /// </summary>
    Pt,

    /// <summary>
    /// Treat values as ems.
    /// </summary>
    Em,

    /// <summary>
    /// Treat values as exs.
    /// </summary>
    Ex,

    /// <summary>
    /// Treat values as percentages.
    /// </summary>
    Percents,

    /// <summary>
    /// Treat values as pixels.
    /// </summary>
    Px,

    /// <summary>
    /// Treat values as inches.
    /// </summary>
    In,

    /// <summary>
    /// Treat values as centimeters.
    /// </summary>
    Cm,

    /// <summary>
    /// Treat values as millimeters.
    /// </summary>
    Mm,

    /// <summary>
    /// Treat values as picas.
    /// </summary>
    Pc,

    /// <summary>
    /// None is last, numbered 9; the default value zero is Pt, not None.
    /// </summary>
    None
}
