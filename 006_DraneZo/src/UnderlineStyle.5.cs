/// <summary>
/// Underline kinds numbered 0 to 17 without gaps.
/// </summary>
internal 
    enum UnderlineStyle
    {
        None = 0,
        Words = 1,
        /// <summary>
        /// Each Heavy variant sits right after its plain form, so the heavy ones take the even
        /// values 4 to 16.
        /// </summary>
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
        DoubleWavy = 17
    }
