/*
 * Flags image channel options; the values are single bits, so they combine, as Transparency |
 * Matte gives 3.
 */
using System;

[Flags]
internal enum ImageChannelFlags : ulong
{
    Transparency = 1ul,
    Matte = 2ul,
    MediaNegative = 4ul,
    MediaBlackAndWhite = 8ul,
}
