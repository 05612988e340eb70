/*
 * Bit flags for position and size: Location is X|Y (1+2=3), Size is Width|Height (4+8=12), and All
 * is 15.
 */
using System;

[Flags]
internal enum Axis : byte
{
  None = 0,
  X = 1,
  Y = 2,
  Location = 3,
  Width = 4,
  Height = 8,
  Size = Height | Width, // 0x0C
  All = Size | Height | Width | Y | X, // 0x0F
}
