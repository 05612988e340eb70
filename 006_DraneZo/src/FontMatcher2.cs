/*
 * Finds a path value for a font family name and style among queried resource entries. Each entry's
 * primary name is split into three underscore-separated parts, for family, weight and style, and
 * matched against the requested name and FontStyle. The first matching entry's secondary name,
 * also in three parts, yields the path and the bold and italic flags to add. GetFontWeight and
 * GetFontStyle turn the FontStyle flags into the words compared against those parts.
 */
using System;
using System.Drawing;

internal sealed class FontMatcher2 : FixedKindBase
{
    /// <summary>
    /// Family, weight and style parts are compared ignoring case in the invariant culture.
    /// </summary>
    private static StringComparison COMPARISON_TYPE = StringComparison.InvariantCultureIgnoreCase;

    internal override ConfigNode ParentNode()
    {
        return new FontMatcher2();
    }

    internal override string[] GetChildNames()
    {
        return new string[] { ExportDescriptor.GetDisplayName() };
    }

    internal static string GetFamilyName()
    {
        return StringDecoder2.GetString(1579563326);
    }

    internal override string GetPredefinedFontCollectionTagMethodCall()
    {
        return GetFamilyName();
    }

    private string GetFontWeight(FontStyle fontStyle)
    {
        if ((fontStyle & FontStyle.Bold) != 0)
        {
            return StringDecoder2.GetString(1580697670);
        }

        // The non-bold weight and the non-italic style return the same string.
        return StringDecoder2.GetString(1580671978);
    }

    private string GetFontStyle(FontStyle fontStyle)
    {
        if ((fontStyle & FontStyle.Italic) != 0)
        {
            return StringDecoder2.GetString(1580697696);
        }

        return StringDecoder2.GetString(1580671978);
    }

    internal bool TryMatchFont(string xfontName, FontStyle fontStyle, out string xpath, out FontStyle xfontStyle)
    {
        ItemCollection24 fonts = Query(StringDecoder2.GetString(1579563471));
        xpath = null;
        xfontStyle = fontStyle;
        foreach (ElementBase8 item in fonts.GetItems())
        {
            ResourceNameProvider entry = (ResourceNameProvider)item;
            if (string.IsNullOrEmpty(entry.GetPrimaryName()))
            {
                continue;
            }
            if (string.IsNullOrEmpty(entry.GetSecondaryName()))
            {
                continue;
            }
            string[] nameParts = entry.GetPrimaryName().Split('_', StringSplitOptions.None);
            if (nameParts.Length != 3)
            {
                continue;
            }
            if (!xfontName.Equals(nameParts[0], COMPARISON_TYPE))
            {
                continue;
            }
            // A weight or style part equal to this one string, compared with case-sensitive
            // ordinal Equals, accepts any requested style; otherwise the part must match the word
            // derived from fontStyle.
            if (!StringDecoder2.GetString(1580707054).Equals(nameParts[1]) && !nameParts[1].Equals(GetFontWeight(fontStyle), COMPARISON_TYPE))
            {
                continue;
            }
            if (!StringDecoder2.GetString(1580707054).Equals(nameParts[2]) && !nameParts[2].Equals(GetFontStyle(fontStyle), COMPARISON_TYPE))
            {
                continue;
            }
            string[] pathParts = entry.GetSecondaryName().Split('_', StringSplitOptions.None);
            if (pathParts.Length != 3)
            {
                // A secondary name that does not split into three parts ends the search with false
                // instead of trying later entries.
                return false;
            }
            // Flags are only added to the requested style, never cleared; for example, an Italic
            // request whose matching entry has the bold word in its second path part comes back as
            // Bold | Italic.
            if (pathParts[1].Equals(StringDecoder2.GetString(1580697670), COMPARISON_TYPE))
            {
                xfontStyle |= FontStyle.Bold;
            }
            if (pathParts[2].Equals(StringDecoder2.GetString(1580697696), COMPARISON_TYPE))
            {
                xfontStyle |= FontStyle.Italic;
            }
            xpath = pathParts[0];
            return true;
        }

        return false;
    }
}
