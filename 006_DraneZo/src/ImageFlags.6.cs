/*
 * Bit flags on a ulong base; the values 1, 2, 4 and 8 combine freely.
 */
using System;

[Flags]
internal enum ImageFlags : ulong
{
    Transparency = 1,
    Matte = 2,
    MediaNegative = 4,
    MediaBlackAndWhite = 8
}
