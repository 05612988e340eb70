/*
 * Holds the fonts of one family keyed by their style flags and picks the closest stored style for
 * a request. AddFont rejects null and replaces any font already stored under the same flags.
 * FindFont tries the exact style, then plainer styles step by step, then any font at all.
 */
using System;
using System.Drawing;
using System.Collections;

internal sealed class FontFamilyEntry
{
    private readonly string name;
    private readonly System.Collections.Hashtable fontsByStyle;

    internal FontFamilyEntry(string name)
    {
        this.name = name;
        this.fontsByStyle = new Hashtable();
    }

    internal string GetName()
    {
        return this.name;
    }

    internal int GetFontCount()
    {
        return this.fontsByStyle.Count;
    }

    internal void AddFont(FontMetrics font)
    {
        if (font == null)
        {
            throw new System.NullReferenceException(StringTable.xjd(-301207661));
        }

        this.fontsByStyle[font.GetStyleFlags()] = font;
    }

    internal FontMetrics FindFont(System.Drawing.FontStyle style, bool exactOnly)
    {
        FontMetrics font = (FontMetrics)this.fontsByStyle[style];
        if (font != null)
        {
            return font;
        }
        if (exactOnly)
        {
            return null;
        }
        // After an exact miss, the order is: drop Underline, drop Strikeout (each on its own,
        // keeping the other), keep only Bold and Italic, drop Italic, drop Bold, then Regular.
        // Example: Bold|Italic|Underline with only Bold stored misses four times and hits at the
        // drop-Italic step.
        FontStyle candidate = style & ~FontStyle.Underline;
        font = (FontMetrics)this.fontsByStyle[candidate];
        if (font != null)
        {
            return font;
        }
        candidate = style & ~FontStyle.Strikeout;
        font = (FontMetrics)this.fontsByStyle[candidate];
        if (font != null)
        {
            return font;
        }
        FontStyle baseStyle = style & (FontStyle.Italic | FontStyle.Bold);
        candidate = baseStyle;
        font = (FontMetrics)this.fontsByStyle[candidate];
        if (font != null)
        {
            return font;
        }
        candidate = baseStyle & ~FontStyle.Italic;
        font = (FontMetrics)this.fontsByStyle[candidate];
        if (font != null)
        {
            return font;
        }
        candidate = baseStyle & ~FontStyle.Bold;
        font = (FontMetrics)this.fontsByStyle[candidate];
        if (font != null)
        {
            return font;
        }
        candidate = FontStyle.Regular;
        font = (FontMetrics)this.fontsByStyle[candidate];
        if (font != null)
        {
            return font;
        }
        // Any remaining font is returned. Hashtable order is unspecified, so which font comes back
        // is not fixed; null comes back only when the family is empty.
        foreach (object value in this.fontsByStyle.Values)
        {
            return (FontMetrics)value;
        }
        return null;
    }
}
