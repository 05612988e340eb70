/*
 * Byte-sized bit flags in which X and Y combine into Location, Width and Height into Size, and All
 * equals 15.
 */
using System;

[Flags]
internal enum PositionFlags : byte {
None = 0b0000,
X = 0b0001,
Y = 0b0010,
Location = X | Y,
Width = 0b0100,
Height = 0b1000,
Size = Width | Height,
All = Location | Size
}
