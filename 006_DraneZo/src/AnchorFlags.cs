/*
 * Byte-backed bit flags; Location is X|Y (3), Size is Width|Height (12), All is 15.
 */
using System;

#nullable disable
[Flags]
internal enum AnchorFlags : byte
{
  None = 0,
  X = 1,
  Y = 2,
  Location = 3,
  Width = 4,
  Height = 8,
  Size = 12, // 0x0C
  All = 15, // 0x0F
}
