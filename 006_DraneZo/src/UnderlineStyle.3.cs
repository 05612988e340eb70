/*
 * Enumeration of 18 underline styles, numbered 0 to 17 without gaps.
 */
using System;

internal enum UnderlineStyle : int
{
    /// <summary>
    /// None is zero, so default(UnderlineStyle) is None.
    /// </summary>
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
    DoubleWavy = 17
}
