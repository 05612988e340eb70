/// <summary>
/// No member has an explicit value, so None is 0 and default(UnderlineStyle), and the rest follow
/// in declaration order up to DoubleWavy at 17. Inserting or reordering members changes the numeric
/// value of every later member.
/// </summary>
internal enum UnderlineStyle
{
    /// <summary>
    /// No underline.
    /// </summary>
    None,
    /// <summary>
    /// Underline of single thickness skipping spaces.
    /// </summary>
    Words,
    /// <summary>
    /// Single-thick underline.
    /// </summary>
    Single,
    /// <summary>
    /// Double-thick underline.
    /// </summary>
    Double,
    /// <summary>
    /// Thick underline.
    /// </summary>
    Heavy,
    /// <summary>
    /// Dotted underline.
    /// </summary>
    Dotted,
    /// <summary>
    /// Thick dotted underline.
    /// </summary>
    HeavyDotted,
    /// <summary>
    /// Dashed underline.
    /// </summary>
    Dashed,
    /// <summary>
    /// Thick dashed underline.
    /// </summary>
    HeavyDashed,
    /// <summary>
    /// Long dashed underline.
    /// </summary>
    LongDashed,
    /// <summary>
    /// Thick long dashed underline.
    /// </summary>
    HeavyLongDashed,
    /// <summary>
    /// Dash-dotted underline.
    /// </summary>
    DotDash,
    /// <summary>
    /// Thick dash-dotted underline.
    /// </summary>
    HeavyDotDash,
    /// <summary>
    /// Dash-dot-dotted underline.
    /// </summary>
    DotDotDash,
    /// <summary>
    /// Thick dash-dot-dotted underline.
    /// </summary>
    HeavyDotDotDash,
    /// <summary>
    /// Wavy underline.
    /// </summary>
    Wavy,
    /// <summary>
    /// Thick wavy underline.
    /// </summary>
    HeavyWavy,
    /// <summary>
    /// Double wavy underline.
    /// </summary>
    DoubleWavy,
}
