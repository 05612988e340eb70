/*
 * Handles a control-word group by transliterating the text after the control word from Latin to
 * Cyrillic letters. The result is handed back to the owner's ParseText in a fixed font family,
 * keeping the source font's style and size. IsMatch accepts exactly two control-word names, and
 * Map drives the letter-for-letter replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class CyrillicTransliterator : ContentProcessor4 {
    /// <summary>
    /// Each entry pairs a source character with its replacement, with both letter cases listed
    /// separately. Several Latin letters share one target: 'h' and 'x' both give 'х', 'k' and 'q'
    /// give 'к', 'v' and 'w' give 'в', and 'i' and 'y' give 'и'.
    /// </summary>
    private static readonly Char[][] Map = new[]
    {
        new[] { 'a', 'а' }, new[] { 'A', 'А' },
        new[] { 'b', 'б' }, new[] { 'B', 'Б' },
        new[] { 'c', 'ц' }, new[] { 'C', 'Ц' },
        new[] { 'd', 'д' }, new[] { 'D', 'Д' },
        new[] { 'e', 'е' }, new[] { 'E', 'Е' },
        new[] { 'f', 'ф' }, new[] { 'F', 'Ф' },
        new[] { 'g', 'г' }, new[] { 'G', 'Г' },
        new[] { 'h', 'х' }, new[] { 'H', 'Х' },
        new[] { 'i', 'и' }, new[] { 'I', 'И' },
        new[] { 'j', 'ж' }, new[] { 'J', 'Ж' },
        new[] { 'k', 'к' }, new[] { 'K', 'К' },
        new[] { 'l', 'л' }, new[] { 'L', 'Л' },
        new[] { 'm', 'м' }, new[] { 'M', 'М' },
        new[] { 'n', 'н' }, new[] { 'N', 'Н' },
        new[] { 'o', 'о' }, new[] { 'O', 'О' },
        new[] { 'p', 'п' }, new[] { 'P', 'П' },
        new[] { 'q', 'к' }, new[] { 'Q', 'К' },
        new[] { 'r', 'р' }, new[] { 'R', 'Р' },
        new[] { 's', 'с' }, new[] { 'S', 'С' },
        new[] { 't', 'т' },
        new[] { 'T', 'Т' },
        new[] { 'u', 'ю' },
        new[] { 'U', 'Ю' },
        new[] { 'v', 'в' }, new[] { 'V', 'В' },
        new[] { 'w', 'в' }, new[] { 'W', 'В' },
        new[] { 'x', 'х' }, new[] { 'X', 'Х' },
        new[] { 'y', 'и' }, new[] { 'Y', 'И' },
        new[] { 'z', 'з' },
        new[] { 'Z', 'З' }
    };

    public override List<ParseResult> BuildItems(String e, FontDescriptor sourceFont, TextLayoutEngine.LayoutCursor cursor, Int32 index) {
        var hv = e.Substring(index);
        var pv = RtfParser.ReadControlWord(hv);
        index += pv.Length;
        hv = e.Substring(index);
        // Index moves to the end of e, so all text after the control word is treated as this
        // group's content, and currentDepth records that end.
        index += hv.Length;
        hv = Transliterate(hv);
        var font = new FontDescriptor("PbagnpxCvxpr", sourceFont.GetFontStyle(), sourceFont.GetFontSize());
        this.currentDepth = index;
        return this.owner.ParseText(hv, font, cursor, true);
    }

    /// <summary>
    /// Lookup is a linear scan in which the first matching entry wins. Characters absent from Map,
    /// such as digits, punctuation or letters that are already Cyrillic, are copied unchanged. For
    /// example, "Abc7" becomes "Абц7".
    /// </summary>
    public static String Transliterate(String text)
    {
        var result = new StringBuilder();
        for (var i = 0; i < text.Length; i++)
        {
            var b = text[i];
            var replaced = false;
            for (var j = 0; j < Map.Length; j++)
            {
                if (b == Map[j][0])
                {
                    result.Append(Map[j][1]);
                    replaced = true;
                    break;
                }
            }

            if (!replaced)
            {
                result.Append(b);
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// The comparison is exact and case-sensitive, so a null or differently cased value returns
    /// false.
    /// </summary>
    public override Boolean IsMatch(String value) {
        if ("FrLlG_VfErqp".Equals(value)) {
            return true;
        }

        if ("FrWVErqp".Equals(value)) {
            return true;
        }

        return false;
    }

    public override Boolean IsNested {
        get {
            return false;
        }
    }
}
