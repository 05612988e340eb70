/*
 * Flag bits on a ulong: 1, 2, 4 and 8, which combine by OR.
 */
using System;

[Flags]
internal enum ImageTraits : ulong
{
	Transparency = 1uL,
	Matte = 2uL,
	MediaNegative = 4uL,
	MediaBlackAndWhite = 8uL
}
