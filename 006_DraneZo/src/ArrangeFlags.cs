/*
 * Bit flags, stored in a byte, choosing which of X, Y, width and height to arrange; Location is
 * X|Y (3), Size is Width|Height (12) and All is 15.
 */
using System;

[Flags]
internal enum ArrangeFlags : byte
{
	None = 0,
	X = 1,
	Y = 2,
	Location = 3,
	Width = 4,
	Height = 8,
	Size = 12,
	All = 15
}
