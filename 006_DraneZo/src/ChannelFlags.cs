/*
 * Bit flags on a ulong whose members combine; for example, Transparency | Matte is 3.
 */
using System;

[Flags]
internal enum ChannelFlags : ulong
{
	Transparency = 1uL,
	Matte = 2uL,
	MediaNegative = 4uL,
	MediaBlackAndWhite = 8uL
}
