/*
 * Byte-range constants in which Mask is Range minus one, so ANDing a value with Mask keeps it
 * within 0–255.
 */
using System;

internal sealed class TagMasks
{
	internal static int Range = 256;

	internal static int Mask = 255;
}
