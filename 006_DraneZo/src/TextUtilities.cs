/*
 * Static string and character-code helpers for text handling. They cover single-character tests
 * against marker strings fetched from StringDecoder2, Unicode range checks for Hebrew, Arabic and
 * CJK code points, and digit and numeric-string checks. They also cover reversal, keyword lookup
 * and trimming. Most methods walk the string one position at a time through StringFunctions,
 * comparing either one-character substrings or character codes. IsSignedNumber builds on
 * IsNumericString, which builds on IsDigit, and IsRtlCharacter combines the Arabic and Hebrew
 * range checks.
 */
using System;
using System.Text;

/// <summary>
/// Every helper below is static and needs no instance; the constructor only calls Initialize, whose
/// body is empty.
/// </summary>
internal sealed class TextUtilities : DynamicMemberBase
{
    /// <summary>
    /// Holds twenty-six entries, searched through eivb by ContainsKeyword and IndexOfKeyword.
    /// </summary>
    public static DynamicArray<string> Keywords = new DynamicArray<string>(new string[]
        {
            StringDecoder2.GetString(1580565531),
            StringDecoder2.GetString(1580711592),
            StringDecoder2.GetString(1580665465),
            StringDecoder2.GetString(1580565523),
            StringDecoder2.GetString(1580565547),
            StringDecoder2.GetString(1580565539),
            StringDecoder2.GetString(1580707625),
            StringDecoder2.GetString(1580719636),
            StringDecoder2.GetString(1580674416),
            StringDecoder2.GetString(1580565563),
            StringDecoder2.GetString(1580711327),
            StringDecoder2.GetString(1580665441),
            StringDecoder2.GetString(1580711584),
            StringDecoder2.GetString(1580711603),
            StringDecoder2.GetString(1580717662),
            StringDecoder2.GetString(1580716535),
            StringDecoder2.GetString(1580565555),
            StringDecoder2.GetString(1580717644),
            StringDecoder2.GetString(1580565707),
            StringDecoder2.GetString(1580719090),
            StringDecoder2.GetString(1580674482),
            StringDecoder2.GetString(1580717684),
            StringDecoder2.GetString(1580719115),
            StringDecoder2.GetString(1580719855),
            StringDecoder2.GetString(1580719866),
            StringDecoder2.GetString(1580565699)
        });

    public TextUtilities()
    {
        Initialize(this);
    }

    protected static void Initialize(TextUtilities instance)
    {
    }

    /// <summary>
    /// Compares each one-character substring with the same marker that IndexOfSpecialChar searches
    /// for. Empty text returns false.
    /// </summary>
    public static bool ContainsSpecialChar(string text)
    {
        for (int index = 0; index < text.Length; ++index)
        {
            if (StringFunctions.SubstringOptional(text, index, new OptionalValue<int>(1, true)) == StringDecoder2.GetString(1580706615))
                return true;
        }
        return false;
    }

    public static string DoubleToText(double value)
    {
        // Formats the value once, then rebuilds the text character by character. Each occurrence
        // of one marker is swapped for another, and every character is passed through
        // DescribeValue a second time.
        string text = TextEscaper.DescribeValue(value);
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int index = 0; index < text.Length; ++index)
        {
            string character = StringFunctions.CharAt(text, index);
            builder.Append(TextEscaper.DescribeValue(character == StringDecoder2.GetString(1580709144) ? StringDecoder2.GetString(1580704052) : character));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Returns the position of the first match, or -1 when there is none or the text is empty.
    /// </summary>
    public static int IndexOfSpecialChar(string text)
    {
        for (int index = 0; index < text.Length; ++index)
        {
            if (StringFunctions.SubstringOptional(text, index, new OptionalValue<int>(1, true)) == StringDecoder2.GetString(1580706615))
                return index;
        }
        return -1;
    }

    public static bool IsRtlCharacter(int code)
    {
        return IsArabicRange(code) || IsHebrewRange(code);
    }

    public static bool IsArabicRange(int code)
    {
        // The inclusive ranges are 0x0600–0x06FF, 0x0750–0x077F, 0xFB50–0xFDFF and 0xFE70–0xFEFF.
        // For example, 1600 (0x0640) gives true, while 1800 falls between the first two ranges and
        // gives false.
        return code >= 1536 && code <= 1791 || (code >= 1872 && code <= 1919 || code >= 64336 && code <= 65023 || code >= 65136 && code <= 65279);
    }

    public static bool IsHebrewRange(int code)
    {
        // Inclusive range 0x0590–0x05FF.
        return code >= 1424 && code <= 1535;
    }

    public static bool IsCjkCharacter(int code)
    {
        // Accepts 0x4E00–0x9FFF, 0x3000–0x303F, 0x3400–0x4DBF, 0xF900–0xFAFF, and several ranges
        // between 0x20000 and 0x2FA1F. Codes above 0xFFFF match only when the caller passes a full
        // code point.
        return (code >= 19968 && code <= 40959 || code >= 12288 && code <= 12351 || (code >= 13312 && code <= 19903 || code >= 131072 && code <= 173791) || (code >= 173824 && code <= 177983 || code >= 177984 && code <= 178207 || code >= 178208 && code <= 183983 || (code >= 63744 && code <= 64255 || code >= 194560 && code <= 195103)));
    }

    public static bool IsSpecialToken(string text)
    {
        return text == StringDecoder2.GetString(1580704052) || text == StringDecoder2.GetString(1581073707);
    }

    public static bool IsSpecialMarker(string text)
    {
        return text == StringDecoder2.GetString(1580709144) || text == StringDecoder2.GetString(1579423376);
    }

    public static bool IsEqualToMarker(string text)
    {
        return text == StringDecoder2.GetString(1580706436);
    }

    /// <summary>
    /// Compares one-character substrings for equality, so an argument longer than one character
    /// never matches.
    /// </summary>
    public static bool ContainsCharacter(string text, string character)
    {
        for (int index = 0; index < text.Length; ++index)
        {
            if (StringFunctions.SubstringOptional(text, index, new OptionalValue<int>(1, true)) == character)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true only when the text has at least five characters, the first is one of two
    /// accepted markers, and every later character equals the one before it. For example, five
    /// copies of an accepted marker pass, while four copies, or any differing character, fail.
    /// </summary>
    public static bool IsUniformRun(string text)
    {
        string current = string.Empty;
        string previous = string.Empty;
        int length;
        if ((length = text.Length) < 5)
            return false;
        for (int index = 0; index < length; ++index)
        {
            current = StringFunctions.SubstringOptional(text, index, new OptionalValue<int>(1, true));
            if (index == 0)
            {
                if (current != StringDecoder2.GetString(1580698598) && current != StringDecoder2.GetString(1580704052))
                    return false;
            }
            else if (previous != current)
                return false;
            previous = current;
        }
        return true;
    }

    public static string GetCharAt(string text, int index)
    {
        // Empty text yields null instead of a substring.
        return !(text == string.Empty) ? StringFunctions.SubstringOptional(text, index, new OptionalValue<int>(1, true)) : null;
    }

    /// <summary>
    /// Null or empty text gives false. The first character may be one particular marker when the
    /// text is longer than one character. Every other position must satisfy IsDigit and must not
    /// equal any of three marker strings.
    /// </summary>
    public static bool IsNumericString(string text)
    {
        string current = null;
        if (text == null)
            return false;
        int length = text.Length;
        for (int index = 0; index < length; ++index)
        {
            current = StringFunctions.SubstringOptional(text, index, new OptionalValue<int>(1, true));
            if (index != 0 || !(current == StringDecoder2.GetString(1580698598)) || length <= 1)
            {
                if (!IsDigit(StringFunctions.CharAtOptional(text, index).dhul) || current == StringDecoder2.GetString(1580706615) || current == StringDecoder2.GetString(1580709144) || current == StringDecoder2.GetString(1580704052))
                    return false;
            }
        }
        if (text.Length == 0)
            return false;
        return true;
    }

    public static bool IsSignedNumber(string text)
    {
        string first = StringFunctions.SubstringOptional(text, 0, new OptionalValue<int>(1, true));
        // Accepts numeric text unless it starts with a second marker; that marker is allowed only
        // when it is the whole text.
        if (IsNumericString(text) && (first != StringDecoder2.GetString(1580706923) || first == StringDecoder2.GetString(1580706923) && text.Length == 1))
            return true;
        return false;
    }

    public static bool IsDigit(int code)
    {
        // XOR with 48 maps codes 48–57 ('0'–'9') onto 0–9. Other non-negative codes give 10 or
        // more; for example, 58 ^ 48 = 10, so the result is false.
        return (code ^ 48) < 10;
    }

    public static bool ContainsHebrew(string text)
    {
        for (int index = 0; index < text.Length; ++index)
        {
            if (IsHebrewRange(StringFunctions.CharAtOptional(text, index).dhul))
                return true;
        }
        return false;
    }

    public static bool ContainsDigit(string text)
    {
        for (int index = 0; index < text.Length; ++index)
        {
            if (IsDigit(StringFunctions.CharAtOptional(text, index).dhul))
                return true;
        }
        return false;
    }

    public static string ReverseString(string text)
    {
        string result = string.Empty;
        // Builds the result left to right by passing each character, together with the result so
        // far, to StringOps.ahhf.
        for (int index = 0; index < text.Length; ++index)
            result = StringOps.ahhf(StringFunctions.SubstringOptional(text, index, new OptionalValue<int>(1, true)), result);
        return result;
    }

    public static bool IsWhiteSpaceOnly(string text)
    {
        // The result depends only on whether TextEscaper.ParseInteger returns a value for the
        // text.
        if (!TextEscaper.ParseInteger(text).HasValue)
            return false;
        return true;
    }

    public static bool IsUpperCaseText(string text)
    {
        // Returns true when the invariant upper-case and lower-case forms differ. So "abc" and
        // "ABC" both give true, and "123" gives false.
        if (!(text.ToUpperInvariant() != text.ToLowerInvariant()))
            return false;
        return true;
    }
    public static bool ContainsKeyword(string text)
    {
        // A result above -1 from eivb counts as found; the default OptionalValue is passed through
        // unchanged.
        return Keywords.eivb(text, default(OptionalValue<int>)) > -1;
    }

    public static int IndexOfKeyword(string text)
    {
        return Keywords.eivb(text, default(OptionalValue<int>));
    }

    public static bool IsWhiteSpaceAt(string text, int index)
    {
        var character = StringFunctions.CharAtOptional(text, index);
        var code = character.dhul;
        // Codes 9 through 13 (tab, line feed, vertical tab, form feed, carriage return) return
        // true directly. Any other code goes to StringOps.ahgm along with 32, the space code.
        if (code <= 8 || code >= 14)
            return StringOps.ahgm(character.ValueOrNull(), 32);
        return true;
    }

    /// <summary>
    /// This and the next two methods call the argument-less .NET trim overloads, which strip
    /// characters that char.IsWhiteSpace accepts.
    /// </summary>
    public static string TrimLeading(string text)
    {
        return text.TrimStart();
    }

    public static string TrimTrailing(string text)
    {
        return text.TrimEnd();
    }

    public static string TrimText(string text)
    {
        return text.Trim();
    }
}
