using System.Collections.Generic;
using System.Drawing;

#if CPP

    #pragma warning disable
#endif
/// <summary>
/// Lookup-storage of concrete font settings per font-styles.
/// </summary>
sealed class FontVariants
{
    readonly string fontFamily;
    readonly Dictionary<FontStyle, ItemSettings> metricByFontStyle;

    internal FontVariants(string fontFamily) 
    {
        this.fontFamily = fontFamily;
        this.metricByFontStyle = new Dictionary<FontStyle, ItemSettings>();
    }

    internal string FamilyName()
    {
        return this.fontFamily;
    }

    internal int VariantCount()
    {
        return this.metricByFontStyle.Count;
    }

    internal void AddVariant(ItemSettings fontMetrics)
    {
        this.metricByFontStyle[fontMetrics.GetStyle()] = fontMetrics;
    }

    internal ItemSettings FindVariant(FontStyle fontStyle, bool exactStyle)
    {
        if (metricByFontStyle.Count == 0)
        {
            return null;
        }
        else if (metricByFontStyle.ContainsKey(fontStyle))
        {
            return metricByFontStyle[fontStyle];
        }
        else if (!exactStyle)
        {
            FontStyle fontStyle2;

            fontStyle2 = (FontStyle)(fontStyle & ~FontStyle.Underline);
            if (metricByFontStyle.ContainsKey(fontStyle2))
            {
                return metricByFontStyle[fontStyle2];
            }

            fontStyle2 = (FontStyle)(fontStyle & ~FontStyle.Strikeout);
            if (metricByFontStyle.ContainsKey(fontStyle2))
            {
                return metricByFontStyle[fontStyle2];
            }

            fontStyle2 = (FontStyle)(fontStyle & ~FontStyle.Italic);
            if (metricByFontStyle.ContainsKey(fontStyle2))
            {
                return metricByFontStyle[fontStyle2];
            }

            fontStyle2 = (FontStyle)(fontStyle & ~FontStyle.Bold);
            if (metricByFontStyle.ContainsKey(fontStyle2))
            {
                return metricByFontStyle[fontStyle2];
            }

            fontStyle2 = FontStyle.Regular;
            if (metricByFontStyle.ContainsKey(fontStyle2))
            {
                return metricByFontStyle[fontStyle2];
            }

            // *no non-exact match*, return an other one.
            foreach (ItemSettings xfm in metricByFontStyle.Values)
            {
                // returns the first item, as dictionary itself is 
                // unsorted.
                return xfm;
            }
        }

        return null;
    }
}
