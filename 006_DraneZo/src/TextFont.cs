/*
 * Wraps an ItemSettings font with a size, style and caps mode, and measures characters and text
 * with it. The constructor scales three font metrics by the size once and, for SmallCaps, derives
 * a shrink factor for lowercase letters; the metric getters, their rounded variants and the
 * text-size methods all read those stored values. Equality and hashing cover every field,
 * including the mutable size and flags.
 */
using System;

using System.Drawing;
using System.Drawing.Text;

/// <summary>
/// Holds information about font style.
/// </summary>
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
internal class TextFont
{
    private ItemSettings jFont;
    private float size;
    private System.Drawing.FontStyle style;
    private float emHeight;
    private float lineGap;
    private float ascent;
    private CapsMode textCaseModification;
    private short flags;
    private float smallCapsScale;

    /// <summary>
    /// Throws ArgumentNullException for a null font. The metrics are computed only here, so a later
    /// SetSize changes measuring but not these stored values.
    /// </summary>
    public TextFont(float size, System.Drawing.FontStyle style, ItemSettings font, CapsMode textCaseModification)
    {
        if (font == null)
        {
            throw new ArgumentNullException("font");
        }
        this.jFont = font;
        this.size = size;
        this.style = style;
        this.emHeight = this.jFont.ScaleByRatio(this.jFont.GetWidth(), this.size);
        this.lineGap = this.jFont.ScaleByRatio(this.jFont.GetHeight(), this.size);
        this.ascent = this.jFont.ScaleByRatio(this.jFont.GetAscent(), this.size);

        this.textCaseModification = textCaseModification;
        if (textCaseModification == CapsMode.SmallCaps)
        {
            // The scale is 1.1 times the Y step divided by the X step; steps of 1 and 0.7 give
            // 0.77. Outside SmallCaps the scale stays zero.
            var emsquare = AxisStepCalculator.GetXStep(jFont) * 1000;
            var capheight = AxisStepCalculator.GetYStep(jFont) * 1000;
            capheight *= 1.1f;
            smallCapsScale = capheight / emsquare;
        }
    }

    /// <summary>
    /// Copies the font, size, style and the three scaled metrics only; caps mode, flags and the
    /// small-caps scale keep their current values.
    /// </summary>
    public void CopyFrom(TextFont copy)
    {
        jFont = copy.jFont;
        size = copy.size;
        style = copy.style;
        emHeight = copy.emHeight;
        lineGap = copy.lineGap;
        ascent = copy.ascent;
    }

    public ItemSettings GetFont()
    {
        return jFont;
    }

    public System.Drawing.FontStyle GetStyle()
    {
        return style;
    }

    public bool IsBold()
    {
        return (style & System.Drawing.FontStyle.Bold) != 0;
    }

    public bool IsItalic()
    {
        return (style & System.Drawing.FontStyle.Italic) != 0;
    }

    public CapsMode GetCaps()
    {
        return textCaseModification;
    }

    public float GetSmallCapsScale()
    {
        return smallCapsScale;
    }


    public string GetFontName()
    {
        return jFont.GetName();
    }

    public float GetSize()
    {
        return size;
    }

    public void SetSize(float value)
    {
        size = value;
    }

    /// <summary>
    /// Returns emHeight, the value scaled from the font's GetWidth in the constructor.
    /// </summary>
    public float GetAscent()
    {
        return emHeight;
    }

    /// <summary>
    /// Returns lineGap, scaled from the font's GetHeight.
    /// </summary>
    public float GetDescent()
    {
        return lineGap;
    }

    /// <summary>
    /// Returns ascent, scaled from the font's GetAscent.
    /// </summary>
    public float GetLineGap()
    {
        return ascent;
    }

    public float GetHeight()
    {
        return emHeight + lineGap;
    }

    public int GetRoundedAscent()
    {
        return UnitConversion.ToRoundedThousandths(emHeight);
    }

    public int GetRoundedDescent()
    {
        return UnitConversion.ToRoundedThousandths(lineGap);
    }

    public int GetRoundedLineGap()
    {
        return UnitConversion.ToRoundedThousandths(ascent);
    }

    /// <summary>
    /// Sums the separately rounded parts, so the result can differ from rounding GetHeight
    /// directly.
    /// </summary>
    public int GetRoundedHeight()
    {
        return GetRoundedAscent() + GetRoundedDescent();
    }

    public int GetRoundedExtraLeading()
    {
        return GetRoundedLineGap() - GetRoundedHeight();
    }

    public float GetExtraLeading()
    {
        return GetLineGap() - GetHeight();
    }

    public float GetCharWidth(char ch)
    {
        // In SmallCaps a lowercase letter is measured as uppercase and scaled, so width 10 with
        // scale 0.77 gives 7.7; other modes measure the character as given.
        if (textCaseModification == CapsMode.SmallCaps && char.IsLower(ch))
        {
            ch = char.ToUpperInvariant(ch);
            return jFont.MeasureChar(ch, size) * 1000f * smallCapsScale / 1000f;
        }
        else
        {
            return jFont.MeasureChar(ch, size);
        }
    }

    /// <summary>
    /// In any mode other than Normal, a null s fails at s.Length.
    /// </summary>
    public float GetTextWidth(string s)
    {
        if (textCaseModification == CapsMode.Normal)
            return jFont.MeasureText(s, size);
        return GetTextWidth(s, 0, s.Length);
    }

    /// <summary>
    /// Normal mode measures the span directly; otherwise the substring, which throws
    /// ArgumentOutOfRangeException for a range outside s, is split into case runs whose widths are
    /// summed in thousandths.
    /// </summary>
    public float GetTextWidth(string s, int start, int length)
    {
        if (textCaseModification == CapsMode.Normal)
            return jFont.MeasureSpan(s, start, length, size);
        float width = 0.0f;
        CaseRunTokenizer helper = new CaseRunTokenizer(s.Substring(start, length));
        while (helper.MoveNext())
        {
            if (!helper.Current.IsLowerCase())
            {
                // Pieces that are not lowercase are measured at full size.
                width += jFont.MeasureText(helper.Current.GetWords(), size) * 1000;
            }
            else
            {
                // Lowercase pieces are uppercased, and shrunk by the small caps scale in small caps.
                float spaceWidth = jFont.MeasureText(helper.Current.GetWords().ToUpperInvariant(), size);
                // Example in SmallCaps with scale 0.77: a piece A of width 10 and a piece bc whose
                // uppercase width is 20 add 10000 and 15400, giving 25.4. In modes other than
                // Normal and SmallCaps the uppercased width is kept whole.
                spaceWidth *= 1000;
                if (textCaseModification == CapsMode.SmallCaps)
                    spaceWidth *= smallCapsScale;
                width += spaceWidth;
            }
        }
        return width / 1000;
    }

    public SizeF GetTextSize(string s)
    {
        float width = GetTextWidth(s);
        // Non-empty text that measures zero gets a height of 1.33 times the size.
        if (!String.IsNullOrEmpty(s) && width == 0)
        {
            return new SizeF(width, GetSize() * 1.33f);
        }
        // Otherwise the height is the size when half of it exceeds GetHeight, else GetHeight; size
        // 12 with GetHeight 5 gives 12.
        return new SizeF(width, GetSize() * 0.5 > GetHeight() ? GetSize() : GetHeight());
    }

    public int GetRoundedCharWidth(char ch)
    {
        return UnitConversion.ToRoundedThousandths(GetCharWidth(ch));
    }

    public int GetRoundedTextWidth(string s)
    {
        return UnitConversion.ToRoundedThousandths(GetTextWidth(s));
    }

    public static bool MatchesFontName(string value)
    {
        return UtilityHelpers.AreEqual(value, "1234567890");
    }

    public short GetFlags()
    {
        return flags;
    }

    public void SetFlags(short value)
    {
        flags = value;
    }

    /// <summary>
    /// Compares all nine fields; floats use Equals, so two NaN values count as equal.
    /// </summary>
    protected bool IsEquivalentTo(TextFont other)
    {
        return Equals(jFont, other.jFont)
            && size.Equals(other.size)
            && style == other.style
            && emHeight.Equals(other.emHeight)
            && lineGap.Equals(other.lineGap)
            && ascent.Equals(other.ascent)
            && textCaseModification == other.textCaseModification
            && flags == other.flags
            && smallCapsScale.Equals(other.smallCapsScale);
    }

    public override bool Equals(object obj)
    {
        TextFont other = obj as TextFont;
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        return IsEquivalentTo(other);
    }

    /// <summary>
    /// Mixes the same nine fields with multiplier 397 and wraps on overflow. SetSize or SetFlags
    /// change the hash, so an instance must not be changed while it is used as a dictionary or set
    /// key.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = jFont != null ? jFont.GetHashCode() : 0;
            hashCode = (hashCode * 397) ^ size.GetHashCode();
            hashCode = (hashCode * 397) ^ (int)style;
            hashCode = (hashCode * 397) ^ emHeight.GetHashCode();
            hashCode = (hashCode * 397) ^ lineGap.GetHashCode();
            hashCode = (hashCode * 397) ^ ascent.GetHashCode();
            hashCode = (hashCode * 397) ^ (int)textCaseModification;
            hashCode = (hashCode * 397) ^ flags.GetHashCode();
            hashCode = (hashCode * 397) ^ smallCapsScale.GetHashCode();
            return hashCode;
        }
    }
}
