/*
 * Byte-backed bit flags: X (1) and Y (2) make Location 3, Width (4) and Height (8) make Size 12,
 * and All is 15.
 */
using System;

[Flags]
internal enum AnchorFlags : byte
{
    None = 0,
    X = 1,
    Y = 2,
    Location = X | Y,
    Width = 4,
    Height = 8,
    Size = Width | Height,
    All = Location | Size
}
