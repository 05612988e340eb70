/*
 * Describes a plain rectangle through the glyph-metrics interface. The width is reported as the
 * advance width and the height as the line gap. Ascent, descent, bearings, minimum coordinates and
 * glyph index are all zero, there is no glyph path, and the transform is fixed at TopLeft. The
 * proportional and locked flags are stored and copied but never read here.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class BoxSize : IGlyphMetrics
{
	private SizeF size;

	private bool proportional;

	private bool locked;

	internal BoxSize(SizeF size)
	{
		this.size = size;
	}

	internal BoxSize(BoxSize other)
	{
		size = other.size;
		SetProportional(other.GetProportional());
		SetLocked(other.GetLocked());
	}

	/// <summary>
	/// Changes this instance in place and returns it, so every holder of the same reference sees
	/// the new height.
	/// </summary>
	internal BoxSize WithHeight(float height)
	{
		size = new SizeF(size.Width, height);
		return this;
	}

	[SpecialName]
	public MeasurementProvider GetGlyphPath()
	{
		return null;
	}

	[SpecialName]
	public EnumNameParser.AnchorPosition GetTransform()
	{
		return EnumNameParser.AnchorPosition.TopLeft;
	}

	[SpecialName]
	public float GetAscent()
	{
		return 0f;
	}

	[SpecialName]
	public float GetDescent()
	{
		return 0f;
	}

	[SpecialName]
	public float GetLineGap()
	{
		return size.Height;
	}

	public void SetHeight(float height)
	{
		size.Height = height;
	}

	[SpecialName]
	public float GetAdvanceWidth()
	{
		return size.Width;
	}

	public void SetWidth(float width)
	{
		size.Width = width;
	}

	[SpecialName]
	public float GetLeftBearing()
	{
		return 0f;
	}

	[SpecialName]
	public float GetRightBearing()
	{
		return 0f;
	}

	[SpecialName]
	public float GetXMin()
	{
		return 0f;
	}

	[SpecialName]
	public float GetYMin()
	{
		return 0f;
	}

	[SpecialName]
	public int GetGlyphIndex()
	{
		return 0;
	}

	public bool GetProportional()
	{
		return proportional;
	}

	public void SetProportional(bool value)
	{
		proportional = value;
	}

	public bool GetLocked()
	{
		return locked;
	}

	public void SetLocked(bool value)
	{
		locked = value;
	}
}
