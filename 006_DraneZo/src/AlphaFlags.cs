/*
 * Combinable 64-bit flags where each member is a distinct power of two, so they can be ORed.
 */
using System;

[Flags]
internal enum AlphaFlags : ulong
{
    Transparency = 1,

    Matte = 2,

    MediaNegative = 4,

    MediaBlackAndWhite = 8
}
