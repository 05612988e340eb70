/*
 * Mutable record of an int start and end, a long offset, an int index and an int array of values.
 */
using System;

internal sealed class GlyphRange
{
	public int Start;

	public int End;

	public long Offset;

	public int Index;

	public int[] Values;
}
