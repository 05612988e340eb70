/*
 * Bit flags over ulong, each a distinct bit, so Transparency | Matte combines to 3.
 */
using System;
using System.Drawing.Imaging;

[Flags]
internal enum ImageChannelFlags : ulong
{
    Transparency = 1,

    Matte = 2,

    MediaNegative = 4,

    MediaBlackAndWhite = 8
}
