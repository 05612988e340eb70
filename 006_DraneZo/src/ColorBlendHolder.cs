/*
 * Wraps a GDI+ ColorBlend so its colors are read and set as ColorValue arrays, converted each way
 * through GdiConversions, while positions pass through without conversion.
 */
using System.Drawing.Drawing2D;

internal sealed class ColorBlendHolder
{
	private ColorBlend blend;

	internal ColorBlendHolder(ColorBlend blend)
	{
		this.blend = blend;
	}

	public ColorBlendHolder()
	{
		blend = new ColorBlend();
	}

	/// <summary>
	/// ColorBlend(count) sizes both its colors and positions arrays to count entries.
	/// </summary>
	public ColorBlendHolder(int count)
	{
		blend = new ColorBlend(count);
	}

	internal ColorBlend Blend()
	{
		return blend;
	}

	public ColorValue[] Colors()
	{
		return GdiConversions.ToWrapperArray(blend.Colors);
	}

	public void Colors(ColorValue[] colors)
	{
		blend.Colors = GdiConversions.ToColorArray(colors);
	}

	public float[] Positions()
	{
		return blend.Positions;
	}

	public void Positions(float[] positions)
	{
		blend.Positions = positions;
	}
}
