/*
 * Adapts a StyledFont to the accessor set used elsewhere. Every instance method forwards straight
 * to one call on the wrapped font, with no caching or conversion, and the static IsStandardName
 * forwards to StyledFont.IsSymbolFontName. Equality and hashing both go by the wrapped font, so
 * two wrappers around equal fonts compare equal and hash alike.
 */
#nullable enable
using System;
using System.Drawing;

internal sealed class FontWrapper
{
    private StyledFont font;
    private float size;

    internal FontWrapper(StyledFont fontProgram)
    {
        this.font = fontProgram;
    }

    /// <summary>
    /// The wrapper keeps its own StyledFont reference; state from the other wrapper's font is
    /// passed to StyledFont.CopyFrom on it.
    /// </summary>
    public void CopyFrom(FontWrapper fd)
    {
        font.CopyFrom(fd.font);
    }

    public FontStyle GetStyle()
    {
        return font.Style();
    }

    public bool IsUnderline()
    {
        return font.IsBold();
    }

    public bool IsStrikeout()
    {
        return font.IsItalic();
    }

    public float GetAscent()
    {
        return font.SmallCapsScale();
    }

    public string GetFamilyName()
    {
        return font.FontName();
    }

    public float GetDescent()
    {
        return font.Size();
    }

    /// <summary>
    /// Writes through to the wrapped StyledFont.
    /// </summary>
    public void SetSize(float value)
    {
        font.SetSize(value);
    }

    public float GetLineGap()
    {
        return font.Ascent();
    }

    public float GetCapHeight()
    {
        return font.Descent();
    }

    public float GetXHeight()
    {
        return font.AscentPlusDescent();
    }

    public int GetWeight()
    {
        return font.IntAscent();
    }

    public int GetGlyphCount()
    {
        return font.IntDescent();
    }

    public int GetUnitsPerEm()
    {
        return font.IntAscentPlusDescent();
    }

    public int GetIndexCount()
    {
        return font.IntLeading();
    }

    public float GetItalicAngle()
    {
        return font.Leading();
    }

    public int GetStemWidth()
    {
        return font.IntHeight();
    }

    public float GetMaxWidth()
    {
        return font.Height();
    }

    public float GetCharWidth(char c)
    {
        return font.GetCharWidth(c);
    }

    public float MeasureString(string s)
    {
        return font.MeasureString(s);
    }

    public float MeasureString(string s, int start, int end)
    {
        return font.MeasureStringRange(s, start, end);
    }

    public SizeF MeasureText(string s)
    {
        return font.MeasureSize(s);
    }

    public int GetCharIndex(char c)
    {
        return font.GetCharWidthInt(c);
    }

    public int GetGlyphIndex(string s)
    {
        return font.MeasureStringWidth(s);
    }

    public static bool IsStandardName(string s)
    {
        return StyledFont.IsSymbolFontName(s);
    }

    /// <summary>
    /// Reads the wrapped font's weight, the same property SetFlags writes.
    /// </summary>
    public short GetFlags()
    {
        return font.GetWeight();
    }

    public void SetFlags(short fID)
    {
        font.SetWeight(fID);
    }

    /// <summary>
    /// Exposes the wrapped instance itself, so changes made through it are seen by this wrapper.
    /// </summary>
    internal StyledFont GetFont()
    {
        return font;
    }

    protected bool IsSameFont(FontWrapper other)
    {
        return font.Equals(other.font);
    }

    /// <summary>
    /// Null and non-wrappers give false; a wrapper compared with itself short-circuits to true
    /// before deferring to the wrapped fonts' Equals.
    /// </summary>
    public override bool Equals(object? obj)
    {
        FontWrapper? other = obj as FontWrapper;
        if (other == null)
        {
            return false;
        }

        if (this == other)
        {
            return true;
        }

        return IsSameFont(other);
    }

    /// <summary>
    /// Kept consistent with Equals: wrappers equal by their fonts share the font's hash code.
    /// </summary>
    public override int GetHashCode()
    {
        return font.GetHashCode();
    }
}
