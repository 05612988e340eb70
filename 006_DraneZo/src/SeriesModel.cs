/*
 * Keeps per-glyph values and boxes keyed by the glyph's hash code, and pair values keyed by
 * whatever GetKey returns, with the shared fill used when a glyph has no box. Height and Y forward
 * to width and X, so unless a subclass overrides them each axis pair shares one stored value. The
 * five scaling methods divide a coordinate by the z-order and then multiply by the factor.
 */
using System;
using System.Collections.Generic;
internal abstract class SeriesModel : IShapeStyle
{
	private bool visible;

	private BoundingBox2 fill;

	private uint zOrder;

	private double x;

	private double width;

	private AffineMatrix6 stroke;

	/// <summary>
	/// Keyed by GlyphInfo.GetHashCode, so two glyphs with equal hash codes share one record and the
	/// later StoreEntry replaces the earlier one.
	/// </summary>
	internal Dictionary<int, EntryRecord2> entries;

	internal EntryTable pairs;

	internal abstract int GetKey(GlyphInfo glyph);

	public abstract double GetNamedValue(string name, double value);

	public abstract void SetAngle(GlyphInfo glyph, double value);

	internal SeriesModel()
	{
		entries = new Dictionary<int, EntryRecord2>();
		pairs = new EntryTable();
	}

	public virtual double GetX()
	{
		return x;
	}

	public virtual void SetX(double d)
	{
		x = d;
	}

	public virtual double GetWidth()
	{
		return width;
	}

	public virtual void SetWidth(double d)
	{
		width = d;
	}

	/// <summary>
	/// Height shares width's storage: after SetHeight(5), GetWidth also returns 5 unless a subclass
	/// overrides either pair.
	/// </summary>
	public virtual double GetHeight()
	{
		return GetWidth();
	}

	public virtual void SetHeight(double d)
	{
		SetWidth(d);
	}

	public virtual double GetY()
	{
		return GetX();
	}

	public virtual void SetY(double d)
	{
		SetX(d);
	}

	public virtual double GetRotation()
	{
		return 0.0;
	}

	public virtual double GetAngle()
	{
		return GetRotation();
	}

	public bool IsVisible()
	{
		return visible;
	}

	internal void SetEnabled(bool enabled)
	{
		visible = enabled;
	}

	public virtual BoundingBox2 GetFill()
	{
		return fill;
	}

	internal virtual void FallbackBrush(BoundingBox2 value)
	{
		fill = value;
	}

	public virtual AffineMatrix6 GetStroke()
	{
		return stroke;
	}

	internal virtual void Layout(AffineMatrix6 matrix)
	{
		stroke = matrix;
	}

	public virtual uint GetZOrder()
	{
		return zOrder;
	}

	public virtual void SetZOrder(uint value)
	{
		zOrder = value;
	}

	public virtual double Linear(double factor)
	{
		// With x 10, z-order 4 and factor 2 this gives 10 / 4 * 2 = 5.0; the cast makes it
		// floating division, so a z-order of 0 yields infinity or NaN rather than an exception.
		return GetX() / (double)GetZOrder() * factor;
	}

	public virtual double EaseIn(double factor)
	{
		return GetWidth() / (double)GetZOrder() * factor;
	}

	public virtual double EaseOut(double factor)
	{
		return GetHeight() / (double)GetZOrder() * factor;
	}

	public virtual double Bounce(double factor)
	{
		return GetY() / (double)GetZOrder() * factor;
	}

	public virtual double Elastic(double factor)
	{
		// GetAngle comes from GetRotation, which is 0 here, so this returns 0 unless a subclass
		// overrides one of them, or NaN when the z-order is 0.
		return GetAngle() / (double)GetZOrder() * factor;
	}

	internal virtual void StoreEntry(GlyphInfo glyph, double value, BoundingBox2 box)
	{
		EntryRecord2 record = new EntryRecord2();
		record.chxy = value;
		record.chxz = box;
		entries[glyph.GetHashCode()] = record;
	}

	public virtual double MeasureAngle(GlyphInfo glyph)
	{
		if (entries.TryGetValue(glyph.GetHashCode(), out var value))
		{
			return value.chxy;
		}
		// A glyph with no stored record reads as angle 0.
		return 0.0;
	}

	public virtual BoundingBox2 GetBrush(GlyphInfo glyph)
	{
		BoundingBox2 box = null;
		int hashCode = glyph.GetHashCode();
		if (entries.ContainsKey(hashCode))
		{
			box = entries[hashCode].chxz;
		}
		// A record stored with a null box also falls back to the shared fill, not just a glyph
		// that is missing.
		if (box == null)
		{
			box = GetFill();
		}
		return box;
	}

	internal virtual void Reset()
	{
	}

	public virtual double Distance(GlyphInfo first, GlyphInfo second)
	{
		// A null table for the first key, or an inner map that lacks the second key, gives a
		// distance of 0.
		Dictionary<int, ColorStop2> dictionary = pairs[GetKey(first)];
		if (dictionary != null)
		{
			int key = GetKey(second);
			if (dictionary.ContainsKey(key))
			{
				return dictionary[key].Offset;
			}
		}
		return 0.0;
	}

	internal virtual void SetPairValue(GlyphInfo first, GlyphInfo second, double value)
	{
		ColorStop2 item = new ColorStop2
		{
			Index = GetKey(second),
			Offset = value
		};
		// Both keys come from the subclass's GetKey, so Distance finds this value only while
		// GetKey stays the same for these glyphs.
		pairs.Add(GetKey(first), item);
	}
}
