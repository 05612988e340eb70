/*
 * Adapts a PDF font to the text-measuring font base class, so layout code gets ascent, descent,
 * string widths and underline and strikeout offsets from the PDF font's metrics. The constructor
 * builds the base class's settings by parsing the font's embedded program as TrueType. It falls
 * back to a per-thread default font when reading fails or when hleg() returns null for a
 * non-standard font. The static helpers accept any TextFont: a PdfFontMeasure is measured through
 * the PDF font, and anything else falls back to the base font's own values.
 */
using System;
using System.Text;
using System.Drawing;
using DraneZo.Text;
using PdfFont = DraneZo.Text.Font;
using FontStyle = System.Drawing.FontStyle;
using System.IO;

/// <summary>
/// Represents the font of a string.
/// </summary>
internal sealed class PdfFontMeasure : TextFont
{
    private PdfFont font;

    /// <summary>
    /// Each thread gets its own cached copy, which starts as null, so threads never share the
    /// lazily resolved default.
    /// </summary>
    [ThreadStatic]
    private static ItemSettings defaultSettings;
    private FontSubsetInfo subsetInfo;


    /// <summary>
    /// LoadSettings runs before the base constructor completes, so it can rely only on its
    /// argument, not on instance fields.
    /// </summary>
    public PdfFontMeasure(float size, FontStyle style, PdfFont font, FontSubsetInfo subsetInfo) : base(size, style, LoadSettings(font))
    {
        this.font = font;
        this.subsetInfo = subsetInfo;
    }

    internal PdfFont CurrentFont()
    {
        return font;
    }

    internal void SetFont(PdfFont value)
    {
        font = value;
    }

    protected static ItemSettings LoadDefaultFont()
    {
        // The default is resolved at most once per thread, then reused by every fallback path on
        // that thread.
        if (defaultSettings == null)
            defaultSettings = FontConfiguration.GetInstance().ResolveFont(StringDecoder2.GetString(1580728209), FontStyle.Regular, StringDecoder2.GetString(1580727311));
        return defaultSettings;
    }

    private static ItemSettings LoadFromBytes(byte[] data, string fontName)
    {
        StreamSourceBase source = new ByteArrayStream(data);
        TrueTypeFontReader reader = new TrueTypeFontReader();
        ItemSettings settings = reader.Read3(source, fontName);
        return settings;
    }
    private static ItemSettings LoadSettings(PdfFont pdfFont)
    {
        ItemSettings settings;
        // Standard fonts read the content bytes of the first font-file entry directly. Any
        // exception along that chain, including a null result, falls back to the default.
        if(pdfFont.hlef().isFontStandard())
        {
            try
            {
                settings = LoadFromBytes(CommonHelpers.ReadContentBytes(pdfFont.hleg().getFontFile().dwho()[0]), pdfFont.FontName);
            }
            catch(System.Exception)
            {
                settings =LoadDefaultFont();
            }
        }
        else if (pdfFont.hleg() == null)
        {
            // For a non-standard font with no hleg() result there is nothing to read, so the
            // default is returned without trying.
            return LoadDefaultFont();
        }
        else
        {
            try
            {
                // The using block disposes the stream even when reading or parsing throws.
                using (Stream fontStream = pdfFont.hleg().getFontFile().dwho()[0].ghjz().Read())
                     settings = LoadFromBytes(CommonHelpers.ReadAllBytesFromStart(fontStream), pdfFont.FontName);
            }
            catch(System.Exception)
            {
                settings = LoadDefaultFont();
            }
        }
        return settings;
    }

    internal FontSubsetInfo GetStyleSource()
    {
        return subsetInfo;
    }

    internal static float GetAscent(TextFont value)
    {
        PdfFontMeasure measure = value as PdfFontMeasure;
        if (measure != null)
            return (float)measure.CurrentFont().hlef().fontAscent(value.GetSize());
        else
            return value.GetFont().GetLevel();
    }

    internal static float GetDescent(TextFont value)
    {
        PdfFontMeasure measure = value as PdfFontMeasure;
        if (measure != null)
            return (float)measure.CurrentFont().hlef().fontDescent(value.GetSize());
        else
            return value.GetFont().GetPriority();
    }

    internal static float MeasureStringWidth(TextFont textFont, string text) { return MeasureStringWidthWithSpacing(textFont, text, 0); }
    internal static float MeasureStringWidthWithSpacing(TextFont textFont, string text, float spacing)
    {
        PdfFontMeasure measure = textFont as PdfFontMeasure;
        // Spacing goes between characters, so n characters get n-1 gaps: 5 characters with spacing
        // 2 add 8, and an empty string adds -spacing.
        float spacingWidth = (text.Length - 1) * spacing;

        if (measure != null)
        {
            /// prepare chars.
            StringBuilder simpleChars = new StringBuilder();
            StringBuilder otherChars = new StringBuilder();
            foreach (char ch in text)
            {
                // Characters below 255 are measured with the PDF font, the rest with the base
                // font's MeasureText; character 255 itself lands in the second group.
                if (ch < 255)
                    simpleChars.Append(ch);
                else
                    otherChars.Append(ch);
            }

            // For mixed text the widths of the two groups are summed, ignoring how the characters
            // interleave. Text with no character at or above 255 is measured whole by the PDF font
            // in a single call.
            if (otherChars.Length > 0)
                return (float)(textFont.GetFont().MeasureText(otherChars.ToString(), textFont.GetSize()) + spacingWidth + measure.CurrentFont().hlef().getStringWidth(simpleChars.ToString(), textFont.GetSize()));
            else
                return (float)measure.CurrentFont().hlef().getStringWidth(text, textFont.GetSize()) + spacingWidth;
        }
        return textFont.GetFont().MeasureText(text, textFont.GetSize()) + spacingWidth;
    }

    internal static float GetUnderlinePosition(TextFont value)
    {
        PdfFontMeasure measure = value as PdfFontMeasure;
        if (measure != null)
            if (measure.CurrentFont().hlef().getCIDSystemInfo().getRegistry() != StringDecoder2.GetString(1580665631))
                 return (float)measure.CurrentFont().hlef().getMaxWidth(value.GetSize());
        return value.GetAscent();
    }

    internal static float GetStrikeoutOffset(TextFont value)
    {
        PdfFontMeasure measure = value as PdfFontMeasure;
        if (measure != null)
            if (measure.CurrentFont().hlef().getCIDSystemInfo().getRegistry() != StringDecoder2.GetString(1580665631))
                return (float)measure.CurrentFont().hlef().getMaxHeight(value.GetSize());
        // The descent is negated, so the fallback offset has the sign opposite to the descent
        // value.
        return -value.GetDescent();
    }
}
