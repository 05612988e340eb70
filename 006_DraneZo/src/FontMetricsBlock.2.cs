/*
 * Mutable holder of eight public int fields: four box edges, a width, a height, a baseline and
 * leading.
 */
using System.Drawing.Drawing2D;

internal sealed class FontMetricsBlock
{
	public int Left;

	public int Top;

	public int Right;

	public int Bottom;

	public int Width;

	public int Height;

	public int Baseline;

	public int Leading;
}
