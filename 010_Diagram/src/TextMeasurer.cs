/*
 * Holds one font face at one size with its style flags and derives text metrics from them. Ascent,
 * descent and line height are scaled from the face at construction and again whenever the size
 * changes. Widths are measured through the face at the current size, and the pixel variants
 * convert those floats with UnitConverter2. Capitalization, line spacing, extra spacing, kerning
 * and wrapping are only stored here for callers, while the small-caps and all-caps flags also
 * change MeasureScaledString.
 */
using System;
using System.Drawing;
using Aspose.Diagram;

internal sealed class TextMeasurer
{
    private readonly FontFace font;
    private float fontSize;
    private double lineSpacing;
    private Case capitalization;
    private readonly System.Drawing.FontStyle fontStyle;
    /// <summary>
    /// ascent, descent and height always match fontSize, because only the constructor and
    /// SetFontSize assign any of them.
    /// </summary>
    private float ascent;
    private float descent;
    private float height;
    private float extraSpacing;
    private bool smallCaps;
    private bool allCaps;
    private bool kerned;
    private bool wrapped;
    private bool visible;

    public TextMeasurer(float size, System.Drawing.FontStyle style, FontFace font)
    {
        if (font == null)
        {
            // A face is required because every metric is read from it right away.
            throw new ArgumentNullException(StringTable.GetString2(-231425174));
        }
        this.font = font;
        fontSize = size;
        fontStyle = style;
        ascent = this.font.ScaleToSize(this.font.GetAscent(), fontSize);
        descent = this.font.ScaleToSize(this.font.GetDescent(), fontSize);
        height = this.font.ScaleToSize(this.font.GetLineHeight(), fontSize);
        // Visibility starts from the face's value, and SetVisible can override it later.
        visible = this.font.IsVisible();
    }

    public FontFace Metrics()
    {
        return font;
    }

    public System.Drawing.FontStyle FontStyle()
    {
        return fontStyle;
    }

    public bool IsBold()
    {
        return (fontStyle & System.Drawing.FontStyle.Bold) != 0;
    }

    public bool IsItalic()
    {
        return (fontStyle & System.Drawing.FontStyle.Italic) != 0;
    }

    public Case GetCapitalization()
    {
        return capitalization;
    }

    public void SetCapitalization(Case value)
    {
        capitalization = value;
    }

    public bool IsVisible()
    {
        return visible;
    }

    public void SetVisible(bool value)
    {
        visible = value;
    }

    public bool IsStrikeout()
    {
        return (fontStyle & System.Drawing.FontStyle.Strikeout) != 0;
    }

    public bool IsKerned()
    {
        return kerned;
    }

    public void SetKerned(bool value)
    {
        kerned = value;
    }

    public bool IsWrapped()
    {
        return wrapped;
    }

    public void SetWrapped(bool value)
    {
        wrapped = value;
    }

    public bool IsUnderline()
    {
        return (fontStyle & System.Drawing.FontStyle.Underline) != 0;
    }

    public string FontName()
    {
        return font.GetName();
    }

    public float FontSize()
    {
        return fontSize;
    }

    public void SetFontSize(float value)
    {
        fontSize = value;
        // All three metrics are recomputed so they stay consistent with the new size.
        ascent = font.ScaleToSize(font.GetAscent(), fontSize);
        descent = font.ScaleToSize(font.GetDescent(), fontSize);
        height = font.ScaleToSize(font.GetLineHeight(), fontSize);
    }

    public double LineSpacing()
    {
        return lineSpacing;
    }

    public void SetLineSpacing(double value)
    {
        lineSpacing = value;
    }

    public float Ascent()
    {
        return ascent;
    }

    public float Descent()
    {
        return descent;
    }

    public float TotalHeight()
    {
        // Sum of ascent and descent; the face's line height, returned by Height, plays no part in
        // it.
        return ascent + descent;
    }

    public int AscentPixels()
    {
        return UnitConverter2.PixelsToThousandths(ascent);
    }

    public int DescentPixels()
    {
        return UnitConverter2.PixelsToThousandths(descent);
    }

    public int TotalPixels()
    {
        return AscentPixels() + DescentPixels();
    }

    public int BaselineOffset()
    {
        // Line height minus ascent plus descent, with each term converted separately before
        // subtracting.
        return HeightPixels() - TotalPixels();
    }

    public int HeightPixels()
    {
        return UnitConverter2.PixelsToThousandths(height);
    }

    public float Height()
    {
        return height;
    }

    public float ExtraSpacing()
    {
        return extraSpacing;
    }

    public void SetExtraSpacing(float value)
    {
        extraSpacing = value;
    }

    public float MeasureChar(char character)
    {
        return font.GetCharWidth(character, fontSize);
    }

    public float MeasureString(string text)
    {
        return font.GetTextWidth(text, fontSize);
    }

    public float MeasureScaledString(string text)
    {
        // For a face whose name lacks a fixed StringTable substring, small-caps or all-caps text
        // is measured at 65 percent of the size, so 12 becomes 7.8. In every other case the full
        // size is used.
        if (FontName().IndexOf(StringTable.GetString2(-231425155)) == -1)
        {
            if (IsSmallCaps() || IsAllCaps())
            {
                return font.GetTextWidth(text, fontSize * 0.65f);
            }
        }
        return font.GetTextWidth(text, fontSize);
    }

    public SizeF MeasureSize(string text)
    {
        // The height is ascent plus descent, not the line height.
        return new SizeF(MeasureString(text), TotalHeight());
    }

    public int CharPixels(char character)
    {
        return UnitConverter2.PixelsToThousandths(MeasureChar(character));
    }

    public int StringPixels(string text)
    {
        return UnitConverter2.PixelsToThousandths(MeasureString(text));
    }

    public static bool IsNullOrBlank(string text)
    {
        // The result depends only on EqualsByTextRule against a StringTable string.
        return DataConversionHelper.EqualsByTextRule(text, StringTable.GetString2(-231425166));
    }

    public bool IsSmallCaps()
    {
        return smallCaps;
    }

    public void SetSmallCaps(bool value)
    {
        smallCaps = value;
    }

    public bool IsAllCaps()
    {
        return allCaps;
    }

    public void SetAllCaps(bool value)
    {
        allCaps = value;
    }
}
