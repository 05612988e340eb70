/*
 * A Pair6 built with the fixed values 2 and 7 that carries one Color.
 */
using System.Drawing;

internal sealed class ColorMarker : Pair6
{
	private Color tint;

	public ColorMarker(Color tint)
		: base(2, 7)
	{
		this.tint = tint;
	}

	public Color Tint()
	{
		return this.tint;
	}
}
