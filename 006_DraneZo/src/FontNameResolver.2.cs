/*
 * Turns a combined font name into a family and a style, then creates the font through the default
 * FontFactory at the given height. ParseFontName first breaks the name into space-separated words
 * at lower-to-upper case changes and at non-letters. It then drops the words it recognizes as
 * style words, ORing their flags into the style. The remaining words are joined as the family,
 * which NormalizeFamily passes through fixed alias pairs.
 */
using System.Text;
using System.Drawing;

/// <summary>
/// Creates a font from a combined font name such as a family followed by style words.
/// </summary>
internal sealed class FontNameResolver
{
    /// <summary>
    /// Splits the name into family and style and creates the matching font.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    public StyledFont CreateFont(string name,
                                 float height)
    {
        var fontNameInfo = ParseFontName(name);
        return FontFactory.GetDefault().CreateFont(fontNameInfo.Family, height, fontNameInfo.Style);
    }

    private static FontSpec ParseFontName(string input)
    {
        // insert space when lower case is followed by upper case, and replace non-letters with spaces
        var stringBuilder = new StringBuilder(input.Length);
        bool lastCharUpper = false;
        bool lastCharWasSplitter = false;
        // For example, "ArialBold-Italic" becomes "Arial Bold Italic": a space goes before 'B'
        // after the lower-case 'l', and the hyphen becomes a space. "ABCDef" stays one word,
        // because an upper-case letter after another upper-case letter adds no space.
        for (int i = 0; i < input.Length; i++)
        {
            char c = input[i];
            if (char.IsLetter(c))
            {
                // The i != 0 check stops a leading space. The splitter check avoids a second space
                // right after a non-letter.
                if (char.IsUpper(c) && !lastCharUpper && i != 0 && !lastCharWasSplitter)
                    stringBuilder.Append(' ');
                stringBuilder.Append(c);
                lastCharUpper = char.IsUpper(c);
                lastCharWasSplitter = false;
            }
            else
            {
                stringBuilder.Append(' ');
                lastCharWasSplitter = true;
            }
        }

        // parse name to family_name+style
        var parts = stringBuilder.ToString().Split(new[] { ' ' });
        var style = FontStyle.Regular;
        stringBuilder = new StringBuilder();
        for (int i = 0; i < parts.Length; i++)
        {
            bool exclude = false;
            string part = parts[i].Trim();
            if (part.Length == 0)
                continue;
            // The three checks are independent, and a recognized word is left out of the family.
            if (IsBold(part))
            {
                style |= FontStyle.Bold;
                exclude = true;
            }
            if (IsItalic(part))
            {
                style |= FontStyle.Italic;
                exclude = true;
            }
            if (IsUnderline(part))
            {
                style |= FontStyle.Underline;
                exclude = true;
            }
            if (!exclude)
            {
                // Kept words are joined with single spaces, in their original order.
                if (stringBuilder.Length == 0)
                    stringBuilder.Append(part);
                else
                    stringBuilder.Append(' ' + part);
            }
        }
        // When every word is a style word, the family is empty. It still goes through
        // NormalizeFamily and on to CreateFont.
        string family = stringBuilder.ToString();

        return new FontSpec
        {
            Family = NormalizeFamily(family),
            Style = style
        };
    }

    private struct FontSpec
    {
        public string Family;
        public System.Drawing.FontStyle Style;
    }

    private static bool IsBold(string name)
    {
        // The word is upper-cased with the current culture before it is compared with the
        // looked-up string.
        return name.ToUpper().Equals(StringTable5.Lookup(-844734874));
    }

    private static bool IsItalic(string name)
    {
        name = name.ToUpper();
        // Two looked-up spellings are accepted as italic.
        return name.Equals(StringTable5.Lookup(-844734869)) || name.Equals(StringTable5.Lookup(-844734850));
    }

    private static bool IsUnderline(string name)
    {
        return name.ToUpper().Equals(StringTable5.Lookup(-844734976));
    }

    /// <summary>
    /// Maps known family aliases to their substitute family names.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string NormalizeFamily(string name)
    {
        // Matching uses the upper-cased name, but an unmatched name is returned with its original
        // casing.
        var fname = name.ToUpper();
        if (fname == StringTable5.Lookup(-844734960) || fname == StringTable5.Lookup(-844734939))
            return StringTable5.Lookup(-844734844);
        if (fname == StringTable5.Lookup(-844734923) || fname == StringTable5.Lookup(-844734777))
            return StringTable5.Lookup(-844735122);
        if (fname == StringTable5.Lookup(-844734763) || fname == StringTable5.Lookup(-844734746))
            return StringTable5.Lookup(-844734840);
        if (fname == StringTable5.Lookup(-844734734))
            return StringTable5.Lookup(-844734803);
        return name;
    }
}
