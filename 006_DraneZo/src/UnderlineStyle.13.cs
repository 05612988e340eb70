/// <summary>
/// Eighteen underline styles numbered 0 to 17: None and Words, then single, double, heavy, dotted,
/// dashed, long dashed, dot-dash, dot-dot-dash and wavy variants.
/// </summary>
internal enum UnderlineStyle : int
{
    None = 0,
    Words = 1,
    Single = 2,
    Double = 3,
    Heavy = 4,
    Dotted = 5,
    HeavyDotted = 6,
    Dashed = 7,
    HeavyDashed = 8,
    LongDashed = 9,
    HeavyLongDashed = 10,
    DotDash = 11,
    HeavyDotDash = 12,
    DotDotDash = 13,
    HeavyDotDotDash = 14,
    Wavy = 15,
    HeavyWavy = 16,
    DoubleWavy = 17,
}
