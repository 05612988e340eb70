/*
 * Builds a fixed eight-colour RGB palette when constructed and exposes it through the Palette2
 * overrides. The colour array is stored and returned by reference, so GetColors and SetColors
 * share arrays with their callers. Clone creates a new ColorPalette7 and fills it through
 * CopyItemsTo. Equality needs the same runtime type, element-wise equal colours and the same
 * channel count.
 */
using System;
using System.Linq;

internal sealed class ColorPalette7 : Palette2
{
	public ColorPalette7()
	{
		this.InitializeColors();
	}

	private void InitializeColors()
	{
		// Each channel is either 0 or 255: white and black first, then red, green, yellow, blue,
		// magenta and cyan.
		this.colors = new ColorValue8[]
		{
			new ColorValue8(byte.MaxValue, byte.MaxValue, byte.MaxValue),
			new ColorValue8(0, 0, 0),
			new ColorValue8(byte.MaxValue, 0, 0),
			new ColorValue8(0, byte.MaxValue, 0),
			new ColorValue8(byte.MaxValue, byte.MaxValue, 0),
			new ColorValue8(0, 0, byte.MaxValue),
			new ColorValue8(byte.MaxValue, 0, byte.MaxValue),
			new ColorValue8(0, byte.MaxValue, byte.MaxValue)
		};
	}

	public override ColorValue8[] GetColors()
	{
		return this.colors;
	}

	public override void SetColors(ColorValue8[] value)
	{
		// The array is kept without being copied, so later edits by the caller show through
		// GetColors.
		this.colors = value;
	}

	public override int GetChannelCount()
	{
		return this.channelCount;
	}

	public override object Clone()
	{
		ItemSequence4 copy = new ColorPalette7();
		this.CopyItemsTo(copy);
		return copy;
	}

	public override bool Equals(object obj)
	{
		if (object.ReferenceEquals(this, obj))
		{
			return true;
		}
		if (obj == null || base.GetType() != obj.GetType())
		{
			return false;
		}
		ColorPalette7 other = (ColorPalette7)obj;
		// Colour arrays are compared element by element, so palettes holding the same colours
		// in the same order are equal.
		if (!(this.colors == other.colors || (this.colors != null && other.colors != null && this.colors.SequenceEqual(other.colors))) || this.channelCount != other.channelCount)
		{
			return false;
		}
		return true;
	}

	private ColorValue8[] colors;

	/// <summary>
	/// Always 3, one per RGB component.
	/// </summary>
	private readonly int channelCount = 3;
}
