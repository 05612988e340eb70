/*
 * Wraps a System.Drawing.Font and forwards style, size, height and naming queries to it.
 * FontStyleExtensions converts between FontStyle2 and FontStyle.
 */
using System;
using System.Drawing;

internal sealed class FontHolder2 : ICloneable, IDisposable
{
    private Font font;

    /// <summary>
    /// The given Font is stored as is, and Dispose disposes it, so disposing this holder also
    /// disposes the caller's Font.
    /// </summary>
    internal FontHolder2(Font value)
    {
        font = value;
    }

    public FontHolder2(FontHolder2 prototype, FontStyle2 style)
    {
        // Builds a new Font from the prototype's Font with the converted style, leaving the
        // prototype's Font unchanged.
        font = new Font(prototype.font, FontStyleExtensions.ToFontStyle(style));
    }

    public FontHolder2(string familyName, float emSize, FontStyle2 style)
    {
        font = new Font(familyName, emSize, FontStyleExtensions.ToFontStyle(style));
    }

    public FontHolder2(string familyName, float emSize)
    {
        font = new Font(familyName, emSize);
    }

    internal Font GetFont()
    {
        return font;
    }

    public object Clone()
    {
        // The copy gets its own cloned Font, so the copy and the original can be disposed
        // separately.
        return new FontHolder2((Font)font.Clone());
    }

    public void Dispose()
    {
        font.Dispose();
    }

    public bool IsBold()
    {
        return font.Bold;
    }

    public bool IsItalic()
    {
        return font.Italic;
    }

    public string GetFamilyName()
    {
        return font.FontFamily.Name;
    }

    public string GetOriginalFontName()
    {
        return font.OriginalFontName;
    }

    public bool IsStrikeout()
    {
        return font.Strikeout;
    }

    public bool IsUnderline()
    {
        return font.Underline;
    }

    public override bool Equals(object obj)
    {
        if (obj == this)
        {
            return true;
        }

        if (obj is FontHolder2 other)
        {
            // Equality and GetHashCode both defer to the wrapped Font, which keeps them consistent
            // with each other.
            return other.GetFont().Equals(font);
        }

        return false;
    }

    public override int GetHashCode()
    {
        return font.GetHashCode();
    }

    public override string ToString()
    {
        return font.ToString();
    }

    public float GetHeight()
    {
        return font.GetHeight();
    }

    public float GetHeight(float dpi)
    {
        // Returns the line spacing for the given resolution in dots per inch.
        return font.GetHeight(dpi);
    }

    public FontStyle2 GetFontStyle()
    {
        return FontStyleExtensions.ToStyleCode(font.Style);
    }

    public float GetSize()
    {
        return GetFont().Size;
    }

    public float GetSizeInPoints()
    {
        return font.SizeInPoints;
    }

    public int GetPixelHeight()
    {
        // Font.Height gives the line spacing as a whole number, unlike the float results of
        // GetHeight.
        return font.Height;
    }

    public bool IsSystemFont()
    {
        return font.IsSystemFont;
    }

    public string GetSystemFontName()
    {
        return font.SystemFontName;
    }
}
