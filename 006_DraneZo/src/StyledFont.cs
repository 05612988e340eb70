/*
 * Pairs font data with a size, a style and a caps variant. Ascent, descent and height are computed
 * from the font's metrics once, at construction. Widths come from the font's measuring calls. In
 * any non-normal variant, lowercase characters are measured as uppercase and scaled by
 * smallCapsScale. Integer results go through UnitConverter2.cgcr, and equality and hashing cover
 * every field.
 */
using System;
using System.Drawing;

internal class StyledFont
{
	private FontData2 font;

	private float size;

	private FontStyle style;

	private float ascent;

	private float descent;

	private float height;

	private FontVariant variant;

	private short weight;

	private float smallCapsScale;

	public StyledFont(float size, FontStyle style, FontData2 font, FontVariant variant)
	{
		if (font == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844774945));
		}
		this.font = font;
		this.size = size;
		this.style = style;
		// These metrics are fixed here, so a later SetSize changes the size but does not update
		// ascent, descent or height.
		ascent = this.font.crzb(this.font.crxr(), this.size);
		descent = this.font.crzb(this.font.crxt(), this.size);
		height = this.font.crzb(this.font.crxw(), this.size);
		this.variant = variant;
		// For any other variant, smallCapsScale stays 0.
		if (variant == FontVariant.SmallCaps)
		{
			float xInterval = IntervalCalculator.ComputeXInterval(this.font) * 1000;
			float yInterval = IntervalCalculator.ComputeYInterval(this.font) * 1000;
			// The y interval is enlarged by 10% before taking the ratio. For x 500 and y 400 this
			// gives 440 / 500 = 0.88.
			yInterval *= 1.1f;
			smallCapsScale = yInterval / xInterval;
		}
	}

	/// <summary>
	/// Copies neither variant, weight nor smallCapsScale, so the target keeps its own values for
	/// those.
	/// </summary>
	public void CopyFrom(StyledFont other)
	{
		font = other.font;
		size = other.size;
		style = other.style;
		ascent = other.ascent;
		descent = other.descent;
		height = other.height;
	}

	public FontData2 Font()
	{
		return font;
	}

	public FontStyle Style()
	{
		return style;
	}

	public bool IsBold()
	{
		return (this.style & FontStyle.Bold) != 0;
	}

	public bool IsItalic()
	{
		return (this.style & FontStyle.Italic) != 0;
	}

	public FontVariant Caps()
	{
		return variant;
	}

	public float SmallCapsScale()
	{
		return smallCapsScale;
	}

	public string FontName()
	{
		return font.crxg();
	}

	public float Size()
	{
		return size;
	}

	public void SetSize(float size)
	{
		this.size = size;
	}

	public float Ascent()
	{
		return ascent;
	}

	public float Descent()
	{
		return descent;
	}

	public float AscentPlusDescent()
	{
		return ascent + descent;
	}

	public int IntAscent()
	{
		return UnitConverter2.cgcr((double)ascent);
	}

	public int IntDescent()
	{
		return UnitConverter2.cgcr((double)descent);
	}

	public int IntAscentPlusDescent()
	{
		return this.IntAscent() + this.IntDescent();
	}

	/// <summary>
	/// Built from separately converted parts, so it can differ from converting Leading() directly.
	/// </summary>
	public int IntLeading()
	{
		return this.IntHeight() - this.IntAscentPlusDescent();
	}

	public float Leading()
	{
		return this.Height() - this.AscentPlusDescent();
	}

	public int IntHeight()
	{
		return UnitConverter2.cgcr((double)height);
	}

	public float Height()
	{
		return height;
	}

	public float GetCharWidth(char c)
	{
		// Only lowercase characters are altered; uppercase and other characters use the plain
		// width.
		if (this.Caps() == FontVariant.SmallCaps && char.IsLower(c))
		{
			char value = char.ToUpperInvariant(c);
			float width = font.cryz(value, size);
			width *= 1000f;
			width *= this.SmallCapsScale();
			return width / 1000f;
		}
		return font.cryz(c, size);
	}

	public float MeasureString(string text)
	{
		// Any variant other than Normal is measured character by character through
		// MeasureStringRange.
		if (this.Caps() != FontVariant.Normal)
		{
			return this.MeasureStringRange(text, 0, text.Length);
		}
		return font.cryy(text, size);
	}

	public float MeasureStringRange(string text, int start, int length)
	{
		if (this.Caps() == FontVariant.Normal)
		{
			return font.cryy(text, start, length, size);
		}
		float total = 0f;
		StringCharEnumerator enumerator = new StringCharEnumerator(text.Substring(start, length));
		while (enumerator.MoveNext())
		{
			// Elements whose epue() is false keep their own width. The others are uppercased and
			// scaled. Totals are kept at 1000 times the width and divided back down at the end.
			if (!enumerator.Current.epue())
			{
				total += font.cryy(enumerator.Current.epuf(), size) * 1000f;
			}
			else
			{
				float width = font.cryy(enumerator.Current.epuf().ToUpperInvariant(), size);
				width *= 1000f;
				width *= this.SmallCapsScale();
				total += width;
			}
		}
		return total / 1000f;
	}

	public SizeF MeasureSize(string text)
	{
		float width = this.MeasureString(text);
		// Non-empty text that measures zero width still gets a height of 1.33 times the size.
		if (!string.IsNullOrEmpty(text) && (double)width == 0.0)
		{
			return new SizeF(width, this.Size() * 1.33f);
		}
		// The height is ascent plus descent when that is at least half the size, otherwise the
		// size itself. For size 10 and ascent plus descent 4 it is 10; for ascent plus descent 12
		// it is 12.
		return new SizeF(width, (!((double)this.Size() * 0.5 <= (double)this.AscentPlusDescent())) ? this.Size() : this.AscentPlusDescent());
	}

	public int GetCharWidthInt(char c)
	{
		return UnitConverter2.cgcr((double)this.GetCharWidth(c));
	}

	public int MeasureStringWidth(string text)
	{
		return UnitConverter2.cgcr((double)this.MeasureString(text));
	}

	public static bool IsSymbolFontName(string name)
	{
		return StreamCopier.berf(name, StringTable5.Lookup(-844734840));
	}

	public short GetWeight()
	{
		return weight;
	}

	public void SetWeight(short weight)
	{
		this.weight = weight;
	}

	protected bool MatchesStyle(StyledFont other)
	{
		// Derived metrics and the small-caps scale must also match, not just the font, size and
		// style.
		if (object.Equals(font, other.font) && size.Equals(other.size) && style == other.style && ascent.Equals(other.ascent) && descent.Equals(other.descent) && height.Equals(other.height) && variant == other.variant && weight == other.weight)
		{
			return smallCapsScale.Equals(other.smallCapsScale);
		}
		return false;
	}

	public override bool Equals(object obj)
	{
		StyledFont other = obj as StyledFont;
		if ((object)other == null)
		{
			return false;
		}
		if (this == other)
		{
			return true;
		}
		return this.MatchesStyle(other);
	}

	/// <summary>
	/// Combines the same fields that MatchesStyle compares, so equal fonts give equal hashes.
	/// </summary>
	public override int GetHashCode()
	{
		int hash = ((font != null) ? font.GetHashCode() : 0);
		hash = hash * 397 ^ size.GetHashCode();
		hash = hash * 397 ^ (int)style;
		hash = hash * 397 ^ ascent.GetHashCode();
		hash = hash * 397 ^ descent.GetHashCode();
		hash = hash * 397 ^ height.GetHashCode();
		hash = hash * 397 ^ (int)variant;
		hash = hash * 397 ^ weight.GetHashCode();
		return hash * 397 ^ smallCapsScale.GetHashCode();
	}
}
