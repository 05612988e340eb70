/*
 * Thin facade over one TextFont: every instance method forwards to the wrapped font, and equality
 * and hashing are defined by that font. Several getters forward to a TextFont member with a
 * different name, so the forwarded call, not the facade's own name, tells what a getter returns.
 */
using System.Drawing;

internal sealed class FontFacade
{
    private TextFont font;

    internal FontFacade(TextFont textFont)
    {
        font = textFont;
    }

    /// <summary>
    /// Copies the other facade's font state into this facade's own TextFont; the wrapped reference
    /// itself is never replaced.
    /// </summary>
    public void CopyFrom(FontFacade other)
    {
        font.CopyFrom(other.font);
    }

    public FontStyle GetStyle()
    {
        FontStyle result = font.GetStyle();
        return result;
    }

    public bool IsBold()
    {
        bool result = font.IsBold();
        return result;
    }

    public bool IsItalic()
    {
        bool result = font.IsItalic();
        return result;
    }

    /// <summary>
    /// Forwards to GetSmallCapsScale; the font's GetSize value is returned by GetHeight instead.
    /// </summary>
    public float GetSize()
    {
        float result = font.GetSmallCapsScale();
        return result;
    }

    public string GetFamilyName()
    {
        string result = font.GetFontName();
        return result;
    }

    public float GetHeight()
    {
        float result = font.GetSize();
        return result;
    }

    public void SetSize(float value)
    {
        font.SetSize(value);
    }

    /// <summary>
    /// GetLineSpacing, GetAscent and GetDescent return the font's ascent, descent and height
    /// respectively.
    /// </summary>
    public float GetLineSpacing()
    {
        float result = font.GetAscent();
        return result;
    }

    public float GetAscent()
    {
        float result = font.GetDescent();
        return result;
    }

    public float GetDescent()
    {
        float result = font.GetHeight();
        return result;
    }

    /// <summary>
    /// The integer getters from here to GetMaxWidth forward to the font's rounded metrics: ascent,
    /// descent, height, extra leading, then line gap.
    /// </summary>
    public int GetLineCount()
    {
        int result = font.GetRoundedAscent();
        return result;
    }

    public int GetCharCount()
    {
        int result = font.GetRoundedDescent();
        return result;
    }

    public int GetWordCount()
    {
        int result = font.GetRoundedHeight();
        return result;
    }

    public int GetPixelHeight()
    {
        int result = font.GetRoundedExtraLeading();
        return result;
    }

    public float GetLeading()
    {
        float result = font.GetExtraLeading();
        return result;
    }

    public int GetMaxWidth()
    {
        int result = font.GetRoundedLineGap();
        return result;
    }

    public float GetCapHeight()
    {
        float result = font.GetLineGap();
        return result;
    }

    public float GetCharWidth(char value)
    {
        float result = font.GetCharWidth(value);
        return result;
    }

    public float GetTextWidth(string value)
    {
        float result = font.GetTextWidth(value);
        return result;
    }

    public float GetTextWidth(string value, int length, int num)
    {
        float result = font.GetTextWidth(value, length, num);
        return result;
    }

    public SizeF MeasureText(string value)
    {
        SizeF result = font.GetTextSize(value);
        return result;
    }

    public int GetCharAdvance(char value)
    {
        int result = font.GetRoundedCharWidth(value);
        return result;
    }

    public int GetTextLength(string value)
    {
        int result = font.GetRoundedTextWidth(value);
        return result;
    }

    public static bool IsFontAvailable(string value)
    {
        var result = TextFont.MatchesFontName(value);
        return result;
    }

    /// <summary>
    /// The short read by GetWeight and written by SetWeight is the font's flags value.
    /// </summary>
    public short GetWeight()
    {
        short result = font.GetFlags();
        return result;
    }

    public void SetWeight(short value)
    {
        font.SetFlags(value);
    }

    internal TextFont GetFontHandle()
    {
        TextFont result = font;
        return result;
    }

    protected bool IsSameFont(FontFacade other)
    {
        return font.Equals(other.font);
    }

    /// <summary>
    /// Returns false for null or a non-FontFacade and true for the same reference without
    /// consulting the font; otherwise the wrapped fonts' Equals decides.
    /// </summary>
    public override bool Equals(object value)
    {
        var other = value as FontFacade;
        bool result;
        if (other == null)
        {
            result = false;
        }
        else if (this == other)
        {
            result = true;
        }
        else
        {
            result = IsSameFont(other);
        }

        return result;
    }

    /// <summary>
    /// Hashes the same object that IsSameFont compares, so equal facades share a hash as long as
    /// TextFont's Equals and GetHashCode agree.
    /// </summary>
    public override int GetHashCode()
    {
        return font.GetHashCode();
    }
}
