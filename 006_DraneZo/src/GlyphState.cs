/*
 * Holds per-glyph placement fields plus three four-slot arrays of flags, offsets and lengths, all
 * zeroed by the constructor.
 */
using System;

internal sealed class GlyphState
{
	public bool[] UsedFlags;

	public int Index;

	public int[] Offsets;

	public int[] Lengths;

	public int Width;

	public int Height;

	public int Left;

	public int Top;

	public GlyphState()
	{
		this.UsedFlags = new bool[4];
		this.Offsets = new int[4];
		this.Lengths = new int[4];
		this.Index = 0;
		this.Width = 0;
		this.Height = 0;
		this.Left = 0;
		this.Top = 0;
	}
}
