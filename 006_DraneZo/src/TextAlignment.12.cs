/*
 * Text alignment kinds, numbered from Left at 0 through ThaiDistributed at 6.
 */
using DraneZo;

internal enum TextAlignment
{
    Left,
    Center,
    Right,
    Justified,
    JustifiedLow,
    Distributed,
    ThaiDistributed
}
