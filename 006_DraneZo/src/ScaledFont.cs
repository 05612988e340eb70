/*
 * Holds a base font's metrics at one point size, style and caps mode, and measures characters,
 * glyphs and strings with them. Ascent, descent and cap height are scaled once in the constructor,
 * while the other metrics and all widths are scaled on each call from the current size. In
 * small-caps mode a lowercase character is measured as its uppercase form multiplied by
 * synthScale. Kerning adjustments combine values from every kerning table of the base font.
 * Equality and hashing use every field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal sealed class ScaledFont
    : FontBase2
{
    private IStyleProperties baseFont;
    private float size;
    private FontStyle3 style;
    private float ascent;
    private float descent;
    private float capHeight;
    private Behavior capsMode;
    private float synthScale;

    /// <summary>
    /// Null properties throw ArgumentNullException. synthScale stays 0 unless the mode is
    /// SmallCaps.
    /// </summary>
    public ScaledFont(float fontSize, FontStyle3 fontStyle, IStyleProperties properties,
        Behavior mode)
    {
        if (properties == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844903027));
        }
        baseFont = properties;
        size = fontSize;
        style = fontStyle;
        ascent = baseFont.Scale(
            baseFont.LeftMargin(), fontSize);
        descent = baseFont.Scale(
            baseFont.RightMargin(), fontSize);
        capHeight = baseFont.Scale(
            baseFont.BottomMargin(), fontSize);
        capsMode = mode;
        // The x-height is raised by 10% and divided by the cap height. Example: cap height 0.7 and
        // x-height 0.5 give 700 and 500, then 550, so synthScale is 550 / 700 ≈ 0.786.
        if (mode == Behavior.SmallCaps)
        {
            float acw = FontMetricsHelper.GetCapHeight(baseFont) * 1000;
            float ach =
                FontMetricsHelper.GetXHeight(baseFont) * 1000;
            // A zero metric would divide by zero or make every lowercase width zero, so the scale
            // falls back to 1.
            if (acw == 0 || ach == 0)
            {
                synthScale = 1f;
                return;
            }
            ach += ach * 0.1f;
            synthScale = ach / acw;
        }
    }

    public IRenderSettings BaseFont()
    {
        return this.baseFont;
    }

    public FontStyle3 Style()
    {
        return this.style;
    }

    public bool IsBold()
    {
        return (this.style & FontStyle3.Bold) != 0;
    }

    public bool IsItalic()
    {
        return (this.style & FontStyle3.Italic) != 0;
    }

    public Behavior CapsMode()
    {
        return this.capsMode;
    }

    public float SynthScale()
    {
        return this.synthScale;
    }

    public string Name()
    {
        return this.baseFont.GetFontName();
    }

    public float Size()
    {
        return this.size;
    }

    /// <summary>
    /// Only size changes here: Ascent, Descent and CapHeight keep the values computed for the
    /// constructor's size, while the Resolved methods and all widths use the new size. GetHashCode
    /// also changes.
    /// </summary>
    public void Size(float value)
    {
        size = value;
    }

    public float Ascent()
    {
        return this.ascent;
    }

    public float Descent()
    {
        return this.descent;
    }

    public float Height()
    {
        return this.descent + this.ascent;
    }

    public float CapHeight()
    {
        return capHeight;
    }

    public float ResolvedAscent()
    {
        return this.BaseFont().Scale(this.BaseFont().Kerning(), this.size);
    }

    public float ResolvedDescent()
    {
        return this.BaseFont().Scale(this.BaseFont().Right(), this.size);
    }

    public float ResolvedXHeight()
    {
        return this.BaseFont().Scale(this.BaseFont().Indent(), this.size);
    }

    /// <summary>
    /// Returns null when the base font has no MinLevel. Otherwise the value is scaled to the
    /// current size.
    /// </summary>
    public System.Nullable<float> NullableAscent()
    {
        System.Nullable<short> value = this.BaseFont().MinLevel();
        return !value.HasValue ? null : new System.Nullable<float>(this.BaseFont().
            Scale(value.Value, this.size));
    }

    public System.Nullable<float> NullableDescent()
    {
        System.Nullable<short> value = this.BaseFont().MaxLevel();
        return !value.HasValue ? null : new System.Nullable<float>(this.BaseFont().
            Scale(value.Value, this.size));
    }

    public float ResolvedLeading()
    {
        return this.BaseFont().Scale(this.BaseFont().Leading(), this.size);
    }

    public float GetCharWidth(char character)
    {
        if (capsMode == Behavior.SmallCaps)
        {
            if (char.IsLower(character))
            {
                character = char.ToUpperInvariant(character);
                // The factors of 1000 cancel except for rounding. A base width of 10 at synthScale
                // 0.786 gives 7.86.
                return
                    (baseFont.MeasureChar(character, size) * 1000f * synthScale) / 1000f;
            }
        }
        return baseFont.MeasureChar(character, size);
    }

    public float GetGlyphWidth(int glyphIndex, int code)
    {
        // Only codes that fit in a char can be tested for case. Lowercase characters are measured
        // by their uppercase character, and everything else is measured by glyph index.
        if (capsMode == Behavior.SmallCaps && code <= 65535)
        {
            char c = (char)code;
            if (char.IsLower(c))
            {
                char d = char.ToUpperInvariant(c);
                return
                    (baseFont.MeasureChar(d, size) * 1000f * synthScale) / 1000f;
            }
        }
        return baseFont.MeasureIndex(glyphIndex, size);
    }

    public float MeasureString(string text)
    {
        // Any mode other than Normal goes through the per-segment loop in MeasureSubstring.
        if (this.capsMode == Behavior.Normal)
        {
            return baseFont.MeasureText(text, this.size);
        }

        return MeasureSubstring(text, 0, text.Length);
    }

    public float MeasureSubstring(string text,
        int start, int length)
    {
        if (this.capsMode == Behavior.Normal)
        {
            return baseFont.MeasureText(text,
                start, length, size);
        }

        // The width is summed in thousandths and divided once at the end. Example: segment "A"
        // measures 8 and adds 8000. Segment "b" is measured as "B" at 7, which gives 7000 × 0.786
        // = 5502. The total 13502 returns as 13.502.
        float width = 0;
        StringEnumerator enumerator = new StringEnumerator(
            text.Substring(start, length));
        while (enumerator.MoveNext())
        {
            if (!enumerator.Current.IsLowerCase())
            {
                width += baseFont.MeasureText(
                    enumerator.Current.GetText(), size) * 1000;
            }
            else
            {
                float scaledWidth = baseFont.MeasureText(
                    enumerator.Current.GetText().ToUpperInvariant(), size);
                scaledWidth *= 1000;
                scaledWidth *= this.synthScale;
                width += scaledWidth;
            }
        }
        return width / 1000;
    }

    public System.Drawing.SizeF MeasureSize(string text)
    {
        return new System.Drawing.SizeF(MeasureString(text),
            Height());
    }

    public float GetAdvanceWidth(ushort first, ushort second)
    {
        return SumTableValues(new Func<FontTable3.TableEntry, System.Nullable<short>>(
            (entry) => entry.FindPair(first, second)));
    }

    public System.Collections.Generic.List<ILayoutNode3>
        ApplyKerning(
        System.Collections.Generic.List<ILayoutNode3> nodes)
    {
        return
            new KerningApplier(this).Apply(nodes);
    }

    /// <summary>
    /// Tables whose selector returns null are skipped. Tables are read in order, so a later flagged
    /// table can override the earlier ones.
    /// </summary>
    private float SumTableValues(
        Func<FontTable3.TableEntry, System.Nullable<short>> selector)
    {
        FontTable3.TableEntry key = default(FontTable3.TableEntry);
        int tempValue = 0;
        foreach (var kp in baseFont.GetKerningTables())
        {
            key = kp;
            var kpValue = selector(key);
            if (kpValue == null)
            {
                continue;
            }
            // A table with FlagD replaces everything accumulated so far.
            if (key.GetFlagD())
            {
                tempValue = kpValue.Value;
                continue;
            }
            // A table with FlagB keeps the larger value; all other tables add theirs.
            if (key.GetFlagB())
            {
                if (tempValue < kpValue.Value)
                {
                    tempValue = kpValue.Value;
                }
            }
            else
            {
                tempValue += kpValue.Value;
            }
        }

        // Example: -50 added, then 30 from a FlagB table gives max(-50, 30) = 30. At size 12 with
        // Width 1000 this returns 0.36.
        return ((float)(tempValue) * size)
            / this.BaseFont().Width();
    }

    /// <summary>
    /// The derived metrics are compared as well. Instances built from equal inputs match, because
    /// the constructor derives them the same way.
    /// </summary>
    protected bool IsEquivalentTo(ScaledFont other)
    {
        return this.baseFont.Equals(other.baseFont)
            && this.size.Equals(other.size)
            && this.style == other.style
            && this.ascent.Equals(other.ascent)
            && this.descent.Equals(other.descent)
            && this.capHeight.Equals(other.capHeight)
            && this.capsMode == other.capsMode
            && this.synthScale.Equals(other.synthScale);
    }

    public override bool Equals(object obj)
    {
        ScaledFont property = obj as ScaledFont;
        if (property == null)
        {
            return false;
        }
        if (object.ReferenceEquals(this, property))
        {
            return true;
        }
        return IsEquivalentTo(property);
    }

    /// <summary>
    /// Fields are combined in the same order IsEquivalentTo compares them, with 397 as the
    /// multiplier, so equal instances hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return ((((((((((((((this.baseFont != null ?
            this.baseFont.GetHashCode() : 0) * 397) ^ this.size.GetHashCode())
            * 397) ^ (int)this.style) * 397) ^ this.ascent.GetHashCode()) * 397) ^ this.descent.GetHashCode()) * 397) ^ this.capHeight.GetHashCode()) * 397) ^ (int)this.capsMode) *
            397) ^ this.synthScale.GetHashCode();
    }
}
