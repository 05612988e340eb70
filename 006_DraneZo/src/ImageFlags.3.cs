/*
 * Combinable bit flags over ulong; for example, Transparency | Matte equals 0x3.
 */
using System;

[Flags]
internal enum ImageFlags : ulong
{
    Transparency = 0x1,
    Matte = 0x2,
    MediaNegative = 0x4,
    MediaBlackAndWhite = 0x8
}
