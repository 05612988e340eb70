using Aspose.Cells;
using System;
using System.Collections;
using System.Drawing;

internal class BorderStyle2
{

	/// <summary>
	/// Border types ranked from lightest to heaviest; a type missing here is never heavier than
	/// anything.
	/// </summary>
	private static readonly Hashtable BORDER_VALUES = new Hashtable();

	private CellBorderType cellBorderType;
	private Color color;

	static BorderStyle2()
	{
		BORDER_VALUES.Add(CellBorderType.None, 0);
		BORDER_VALUES.Add(CellBorderType.Hair, 1);
		BORDER_VALUES.Add(CellBorderType.DashDotDot, 2);
		BORDER_VALUES.Add(CellBorderType.DashDot, 3);
		BORDER_VALUES.Add(CellBorderType.Dotted, 4);
		BORDER_VALUES.Add(CellBorderType.Dashed, 5);
		BORDER_VALUES.Add(CellBorderType.Thin, 6);
		BORDER_VALUES.Add(CellBorderType.MediumDashDotDot, 7);
		BORDER_VALUES.Add(CellBorderType.SlantedDashDot, 8);
		BORDER_VALUES.Add(CellBorderType.MediumDashDot, 9);
		BORDER_VALUES.Add(CellBorderType.MediumDashed, 10);
		BORDER_VALUES.Add(CellBorderType.Medium, 11);
		BORDER_VALUES.Add(CellBorderType.Thick, 12);
		BORDER_VALUES.Add(CellBorderType.Double, 13);
	}

	/// <summary>
	/// Create a border
	/// </summary>
	internal BorderStyle2(CellBorderType type, Color c)
	{
		cellBorderType = type;
		color = c;
	}

	/// <summary>
	/// Returns the border type
	/// </summary>
	internal CellBorderType GetBorderType()
	{
		return cellBorderType;
	}

	/// <summary>
	/// Returns the border color
	/// </summary>
	internal Color GetBorderColor()
	{
		return color;
	}

	/// <summary>
	/// If this border thicker than the input border?
	/// </summary>
	internal bool IsHeavierThan(BorderStyle2 cf)
	{
		// Argument order is reversed so that this border is the "f" side that must outrank cf.
		return CompareBorders(cf, this);
	}

	/// <summary>
	/// If border f thicker than border c?
	/// </summary>
	internal static bool CompareBorders(BorderStyle2 c, BorderStyle2 f)
	{
		// A higher rank wins outright; equal ranks fall through to the colour test, so Thin black
		// beats Thin white.
		object oFValue = BORDER_VALUES[f.GetBorderType()];
		object oCValue = BORDER_VALUES[c.GetBorderType()];
		
		// An unranked type on either side gives false, so neither border is heavier.
		if (oFValue == null || oCValue == null) return false;

		if ((int)oFValue < (int)oCValue) return false;

		if ((int)oFValue == (int)oCValue) 
		{
			return CompareColors(c.GetBorderColor(), f.GetBorderColor());
		}
		else return true;
	}

	/// <summary>
	/// If color c is lighter than color f?
	/// </summary>
	private static bool CompareColors(Color c, Color f)
	{
		// Same RGB gives false, so two identical borders are never heavier than each other; alpha
		// is ignored.
		if (c.R == f.R && c.G == f.G && c.B == f.B) return false;

		return GetColorValue(c) > GetColorValue(f);
	}

	private static double GetColorValue(Color color)
	{
		// Weighted luminance, 0 to 255: white gives about 255 and black 0, so at equal rank the
		// darker colour counts as heavier.
		return Math.Sqrt(color.R * color.R * 0.299 + color.G * color.G * 0.587 + color.B * color.B * 0.114);
	}
}
