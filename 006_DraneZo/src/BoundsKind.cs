/*
 * Bit flags naming which parts of a rectangle's bounds are involved, with combined values for
 * common groups.
 */
using System;

[Flags]
enum BoundsKind : byte {
  None = 0,
  X = 1,
  Y = 2,
  /// <summary>
  /// Location is X | Y, that is 1 + 2 = 3.
  /// </summary>
  Location = 3,
  Width = 4,
  Height = 8,
  /// <summary>
  /// Size is Width | Height, that is 4 + 8 = 12.
  /// </summary>
  Size = 12,
  /// <summary>
  /// All sets every single bit: 1 + 2 + 4 + 8 = 15.
  /// </summary>
  All = 15,
}
