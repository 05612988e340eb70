/*
 * Flag values stored in a 64-bit ulong and meant to be combined with bitwise OR.
 */
using System;

[Flags]
enum ChannelFlags : ulong
{
	Transparency = 1,
	/// <summary>
	/// Without an initializer Matte takes the value after 1, which is 2, so it keeps a bit of its
	/// own.
	/// </summary>
	Matte,
	MediaNegative = 4,
	MediaBlackAndWhite = 8
}
