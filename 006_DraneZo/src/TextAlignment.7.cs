/*
 * Text alignment modes. Left is 0, so it is the default value.
 */
#pragma warning disable 1591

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
