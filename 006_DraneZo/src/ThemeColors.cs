/*
 * Holds five colour slots, and each one resolves either to a directly stored value or to an entry
 * of a palette. While the role is Custom, every getter returns the stored value. Under any other
 * role the getter indexes the palette with the slot's index, but the tertiary and quinary slots
 * fall back to their stored value when their index is -1. Setters that take a System.Drawing.Color
 * convert it and then store it.
 */
using System.Drawing;
internal sealed class ThemeColors
{
	private ColorPalette3 palette;

	/// <summary>
	/// Defaults to Custom, so a new instance returns its stored brushes until the role is changed.
	/// </summary>
	private ColorRole role = ColorRole.Custom;

	/// <summary>
	/// Indexes default to 1, so leaving Custom reads palette entry 1 for any slot whose index was
	/// never set.
	/// </summary>
	private int primaryIndex = 1;

	private ColorValue9 primaryBrush;

	private int secondaryIndex = 1;

	private ColorValue9 secondaryBrush;

	private ColorValue9 tertiaryBrush;

	private int tertiaryIndex = 1;

	private ColorValue9 quaternaryBrush;

	private int quaternaryIndex = 1;

	private ColorValue9 quinaryBrush;

	private int quinaryIndex = 1;

	/// <summary>
	/// The secondary brush is not set here, so it keeps its type's default value until
	/// SecondaryBrush is called.
	/// </summary>
	public ThemeColors()
	{
		primaryBrush = ColorValue9.Black;
		tertiaryBrush = ColorValue9.Black;
		quinaryBrush = ColorValue9.Black;
		quaternaryBrush = ColorValue9.Black;
	}

	public ColorPalette3 Palette()
	{
		return palette;
	}

	public void Palette(ColorPalette3 value)
	{
		palette = value;
	}

	public ColorRole Role()
	{
		return role;
	}

	public void Role(ColorRole value)
	{
		role = value;
	}

	public ColorValue9 PrimaryBrush()
	{
		if (Role() == ColorRole.Custom)
		{
			return primaryBrush;
		}
		return Palette()[primaryIndex];
	}

	public int PrimaryIndex()
	{
		return primaryIndex;
	}

	public void PrimaryIndex(int index)
	{
		primaryIndex = index;
	}

	public ColorValue9 SecondaryBrush()
	{
		if (Role() == ColorRole.Custom)
		{
			return secondaryBrush;
		}
		return Palette()[secondaryIndex];
	}

	public int SecondaryIndex()
	{
		return secondaryIndex;
	}

	public void SecondaryIndex(int index)
	{
		secondaryIndex = index;
	}

	public ColorValue9 TertiaryBrush()
	{
		if (Role() == ColorRole.Custom)
		{
			return tertiaryBrush;
		}
		// -1 means no palette entry here: under a non-Custom role, index -1 returns the stored
		// tertiary brush, while index 3 returns Palette()[3].
		if (-1 != tertiaryIndex)
		{
			return Palette()[tertiaryIndex];
		}
		return tertiaryBrush;
	}

	public int TertiaryIndex()
	{
		return tertiaryIndex;
	}

	public void TertiaryIndex(int index)
	{
		tertiaryIndex = index;
	}

	public ColorValue9 QuaternaryBrush()
	{
		if (Role() == ColorRole.Custom)
		{
			return quaternaryBrush;
		}
		// Unlike the tertiary and quinary slots, this has no -1 check, so the index is passed to
		// the palette as given.
		return Palette()[quaternaryIndex];
	}

	public int QuaternaryIndex()
	{
		return quaternaryIndex;
	}

	public void QuaternaryIndex(int index)
	{
		quaternaryIndex = index;
	}

	public ColorValue9 QuinaryBrush()
	{
		if (Role() == ColorRole.Custom)
		{
			return quinaryBrush;
		}
		if (-1 != quinaryIndex)
		{
			return Palette()[quinaryIndex];
		}
		return quinaryBrush;
	}

	public int QuinaryIndex()
	{
		return quinaryIndex;
	}

	public void QuinaryIndex(int index)
	{
		quinaryIndex = index;
	}

	public void PrimaryBrush(Color color)
	{
		// The value is stored even when the role is not Custom, and it is only returned once the
		// role is Custom.
		PrimaryBrush(ColorValue9.FromDrawingColor(color));
	}

	public void PrimaryBrush(ColorValue9 value)
	{
		primaryBrush = value;
	}

	public void SecondaryBrush(Color color)
	{
		SecondaryBrush(ColorValue9.FromDrawingColor(color));
	}

	public void SecondaryBrush(ColorValue9 value)
	{
		secondaryBrush = value;
	}

	public void TertiaryBrush(Color color)
	{
		TertiaryBrush(ColorValue9.FromDrawingColor(color));
	}

	public void TertiaryBrush(ColorValue9 value)
	{
		tertiaryBrush = value;
	}

	public void QuaternaryBrush(Color color)
	{
		QuaternaryBrush(ColorValue9.FromDrawingColor(color));
	}

	public void QuaternaryBrush(ColorValue9 value)
	{
		quaternaryBrush = value;
	}

	public void QuinaryBrush(Color color)
	{
		QuinaryBrush(ColorValue9.FromDrawingColor(color));
	}

	public void QuinaryBrush(ColorValue9 value)
	{
		quinaryBrush = value;
	}
}
