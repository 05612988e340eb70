/*
 * Eighteen underline styles numbered 0 to 17, so None is 0 and is also the default value, and
 * DoubleWavy is 17.
 */
using System;

internal enum UnderlineStyle
{
    None,
    Words,
    Single,
    Double,
    Heavy,
    Dotted,
    HeavyDotted,
    Dashed,
    HeavyDashed,
    LongDashed,
    HeavyLongDashed,
    DotDash,
    HeavyDotDash,
    DotDotDash,
    HeavyDotDotDash,
    Wavy,
    HeavyWavy,
    DoubleWavy
}
