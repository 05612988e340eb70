/*
 * Color space kinds as single-bit flags, so several can be combined with bitwise OR and tested
 * with HasFlag or a mask.
 */
using System;

[Flags]
internal enum ColorSpaceKind2 : int
{
    DeviceGray = 1,
    DeviceRGB = 2,
    DeviceCMYK = 4,
    CalGray = 16,
    CalRGB = 32,
    Lab = 64,
    ICCBased = 128,
    Indexed = 256,
    Pattern = 512,
    Separation = 1024,
    DeviceN = 2048,
    Unknown = 4096
}
