/*
 * Parses a number with an optional unit suffix and scales it by a DPI-based factor. It then
 * divides by pixelsPerPoint, and for the one-character suffix also scales by a width, height or
 * diagonal chosen by side. The five factors are derived once from UnitConverter3.GetDpi() when the
 * instance is created. Percentage scaling uses the size argument, or the DefaultWidth and
 * DefaultHeight values when size is empty.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;

/// <summary>
/// Converts length strings to points, caching the results of non-percent, non-font-relative values by their text.
/// </summary>
internal sealed class UnitConverter
{
	private float width;
	private float height;
	private readonly Hashtable cache = new Hashtable();
	private float pixelsPerInch = UnitConverter3.GetDpi();
	private float pixelsPerCentimeter = UnitConverter3.GetDpi() / 2.54f;
	private float pixelsPerMillimeter = UnitConverter3.GetDpi() / 10f;
	private float pixelsPerPica = UnitConverter3.GetDpi() / 6f;
	private float pixelsPerPoint = UnitConverter3.GetDpi() / 72f;

	public float DefaultWidth()
	{
		return width;
	}

	public void DefaultWidth(float value)
	{
		width = value;
	}

	public float DefaultHeight()
	{
		return height;
	}

	public void DefaultHeight(float value)
	{
		height = value;
	}

	internal float ConvertToPoints(string text, string side, StyledNode node)
	{
		return ConvertToPointsWithSize(text, side, node, SizeF.Empty);
	}

	internal float ConvertToPointsWithSize(string text, string side, StyledNode node, SizeF size)
	{
		// For these two sides, one specific text is replaced before the cache lookup, so the cache
		// stores it under the replacement.
		if (side == StringTable.xjd(-301208695) || side == StringTable.xjd(-301208699))
		{
			if (text == StringTable.xjd(-301210936))
			{
				text = StringTable.xjd(-301257938);
			}
		}
		if (cache.ContainsKey(text))
		{
			return (float)cache[text];
		}
		if (StringTable.xjd(-301354286) == text)
		{
			cache.Add(text, 0f);
			return 0f;
		}
		float value;
		string unit = string.Empty;
		string number = text;
		bool cacheable;
		float parsed;
		SizeF area;
		// A text is given a two-character unit only if it has at least three characters and its
		// last two, with dots trimmed, do not parse as a number. The three suffix checks that
		// follow override this split.
		if (text.Length >= 3 && !NumberFormatter.aped(text.Substring(text.Length - 2, 2).Trim(new char[1] { '.' }), out parsed))
		{
			unit = text.Substring(text.Length - 2, 2);
			number = text.Substring(0, text.Length - 2);
		}
		if (text.EndsWith(StringTable.xjd(-301423968)))
		{
			unit = text.Substring(text.Length - 1, 1);
			number = text.Substring(0, text.Length - 1);
		}
		else if (text.EndsWith(StringTable.xjd(-301267970)))
		{
			unit = text.Substring(text.Length - 3, 3);
			number = text.Substring(0, text.Length - 3);
		}
		else if (text.EndsWith(StringTable.xjd(-300944865)))
		{
			unit = StringTable.xjd(-301252980);
			number = text.Substring(0, text.Length - 13);
		}
		// Convert.ToSingle throws FormatException when the remaining number text does not parse.
		value = Convert.ToSingle(number, CultureInfo.InvariantCulture);
		cacheable = true;
		if (unit == StringTable.xjd(-301412079))
		{
			// This branch multiplies and later divides by the same factor, so its number comes
			// back unchanged.
			value *= pixelsPerPoint;
		}
		else if (unit == StringTable.xjd(-301134292))
		{
			value *= pixelsPerPica;
		}
		else if (unit == StringTable.xjd(-301268079))
		{
			float fontSize = 1f;
			// Scales by the node attribute keyed by the same string, converted with that string as
			// its side. The side check stops that nested call from recursing again.
			if (side != StringTable.xjd(-301256632) && node != null && node.GetAttributes().ContainsKey(StringTable.xjd(-301256632)))
			{
				fontSize = ConvertToPoints(node.GetAttributes()[StringTable.xjd(-301256632)].ToString(), StringTable.xjd(-301256632), node);
			}
			value *= fontSize;
			// Depends on the node's font size, so it is not cached by text alone.
			cacheable = false;
		}
		else if (unit == StringTable.xjd(-300944893))
		{
			value /= 4.30554f;
		}
		else if (unit == StringTable.xjd(-301452304))
		{
			value *= pixelsPerInch;
		}
		else if (unit == StringTable.xjd(-301265325))
		{
			value *= pixelsPerCentimeter;
		}
		else if (unit == StringTable.xjd(-301416426))
		{
			value *= pixelsPerMillimeter;
		}
		else if (unit == StringTable.xjd(-301423968))
		{
			cacheable = false;
		}
		// Divides everything by pixelsPerPoint. At 96 DPI, a bare "12" gives 12 ÷ (96 / 72) = 9. A
		// value in the pixelsPerInch branch, such as 2, gives 192 ÷ 1.333 = 144.
		value /= pixelsPerPoint;
		if (cacheable)
		{
			cache.Add(text, value);
		}
		// Area scaling happens after caching, and only for the uncached one-character suffix.
		// Example: at 96 DPI, 50 becomes 37.5, and for a width side with width 200 it becomes 37.5
		// × 2 = 75.
		area = (size.IsEmpty ? new SizeF(width, height) : size);
		if (text.EndsWith(StringTable.xjd(-301423968)))
		{
			if (side == StringTable.xjd(-301208323) || side == StringTable.xjd(-301208695))
			{
				value *= area.Width / 100f;
			}
			else if (side == StringTable.xjd(-301255337) || side == StringTable.xjd(-301208699))
			{
				value *= area.Height / 100f;
			}
			else if (side == StringTable.xjd(-301149071))
			{
				// Divides the diagonal by √2. For a 300 × 400 area this gives 500 / 1.414 ≈ 353.6.
				value *= (float)(Math.Sqrt(area.Width * area.Width + area.Height * area.Height) / Math.Sqrt(2.0)) / 100f;
			}
		}
		return value;
	}

	internal float PercentToPoints(RectangleF bounds, float percent, bool vertical)
	{
		if (vertical)
		{
			// Example: width 250 and percent 40 give 100.
			return bounds.Height / 100f * percent;
		}
		return bounds.Width / 100f * percent;
	}
}
