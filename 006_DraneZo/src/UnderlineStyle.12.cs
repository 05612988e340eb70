/*
 * Lists eighteen underline styles, from None at zero through single, double, dotted, dashed and
 * wavy forms with heavy variants.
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
