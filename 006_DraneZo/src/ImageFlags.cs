/*
 * Combinable image flags on a 64-bit base, each in its own low bit.
 */
using System;

[System.Flags]
internal enum ImageFlags : ulong
{
    Transparency = 0x0001,
    Matte = 0x0002,
    MediaNegative = 0x0004,
    MediaBlackAndWhite = 0x0008,
}
