/*
 * Byte-sized flags in which Location is X|Y (1|2 = 3), Size is Width|Height (4|8 = 12), and All is
 * 15, which sets all four bits.
 */
using System;

[Flags]
internal enum DimensionFlags : byte
{
    None = 0,
    X = 1,
    Y = 2,
    Location = 3,
    Width = 4,
    Height = 8,
    Size = 0xC,
    All = 0xF
}
