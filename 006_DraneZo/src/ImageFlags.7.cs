/*
 * Bit flags stored as ulong using bits 1, 2, 4 and 8, so members combine with the | operator.
 */
using System;

[Flags()]
enum ImageFlags : ulong {
    Transparency = 1ul,

    Matte = 2ul,

    MediaNegative = 4ul,

    MediaBlackAndWhite = 8ul,
}
