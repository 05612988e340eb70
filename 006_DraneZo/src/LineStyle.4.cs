/// <summary>
/// Member order sets the underlying integer values, so add new members only at the end to keep
/// stored values stable.
/// </summary>
internal enum LineStyle
{
    /// <summary>No line appearance.</summary>
    None,
    /// <summary>Draw a rule under each word, but do not draw one under spaces.</summary>
    Words,
    /// <summary>Draw a single rule.</summary>
    Single,
    /// <summary>Draw a double rule.</summary>
    Double,
    /// <summary>Draw a single heavy (thicker) rule.</summary>
    Heavy,
    /// <summary>
    /// Draw a series of dot characters.
    /// </summary>
    Dotted,
    /// <summary>
    /// Draw a series of heavy dot characters.
    /// </summary>
    HeavyDotted,
    /// <summary>Draw a series of short dash characters.</summary>
    Dashed,
    /// <summary>Draw a series of heavy short dash characters.</summary>
    HeavyDashed,
    /// <summary>Draw a series of long dash characters.</summary>
    LongDashed,
    /// <summary>Draw a series of heavy long dash characters.</summary>
    HeavyLongDashed,
    /// <summary>Draw a repeating pattern of dots and dashes.</summary>
    DotDash,
    /// <summary>Draw a repeating pattern of heavy dots and dashes.</summary>
    HeavyDotDash,
    /// <summary>Draw a repeating pattern of two dots followed by a dash.</summary>
    DotDotDash,
    /// <summary>Draw a repeating pattern of heavy dots followed by heavy dashes.</summary>
    HeavyDotDotDash,
    /// <summary>Draw a single wavy rule.</summary>
    Wavy,
    /// <summary>Draw a single heavy wavy rule.</summary>
    HeavyWavy,
    /// <summary>Draw a double wavy rule.</summary>
    DoubleWavy,
}
