/*
 * Underline styles numbered from None at 0 through DoubleWavy at 17; most heavy variants directly
 * follow their plain form.
 */
using System.Runtime.CompilerServices;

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
