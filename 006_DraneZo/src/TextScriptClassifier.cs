using System;
using System.Text;

/// <summary>
/// Represents a helper class for String.
/// </summary>
internal sealed class TextScriptClassifier : MemberAccessor
{
    /// <summary>
    /// Twenty-six literals searched by ContainsKeyword and IndexOfKeyword. The position of an entry
    /// in this list is the value IndexOfKeyword returns.
    /// </summary>
    public static ElementList3<string> LiteralTable = new ElementList3<string>(new string[]
            {
                StringTable5.Lookup(-844883722),
                StringTable5.Lookup(-844752831),
                StringTable5.Lookup(-844715193),
                StringTable5.Lookup(-844883714),
                StringTable5.Lookup(-844883834),
                StringTable5.Lookup(-844883826),
                StringTable5.Lookup(-844755262),
                StringTable5.Lookup(-844726521),
                StringTable5.Lookup(-844723101),
                StringTable5.Lookup(-844883818),
                StringTable5.Lookup(-844751692),
                StringTable5.Lookup(-844715329),
                StringTable5.Lookup(-844752823),
                StringTable5.Lookup(-844752808),
                StringTable5.Lookup(-844728643),
                StringTable5.Lookup(-844730138),
                StringTable5.Lookup(-844883810),
                StringTable5.Lookup(-844728657),
                StringTable5.Lookup(-844883802),
                StringTable5.Lookup(-844727583),
                StringTable5.Lookup(-844723039),
                StringTable5.Lookup(-844728473),
                StringTable5.Lookup(-844726934),
                StringTable5.Lookup(-844726322),
                StringTable5.Lookup(-844726311),
                StringTable5.Lookup(-844883794)
            });

    /// <summary>
    /// Initializes a new instance of the <see cref="TextScriptClassifier"/> class.
    /// </summary>
    public TextScriptClassifier()
    {
        Prepare(this);
    }

    protected static void Prepare(TextScriptClassifier classifier)
    {
    }

    /// <summary>
    /// Checks whether the specified string contains the marker character.
    /// </summary>
    /// <param name="str">The string.</param>
    /// <returns>True if the string contains the marker character.</returns>
    public static bool HasMarkerChar(string str)
    {
        // Scans one character at a time and stops at the first match. An empty string gives false,
        // and a null string throws on Length.
        int num = str.Length;
        for (int i = 0; i < num; i++)
        {
            if (TextHelper.Substring(str, i, new Tolerance<int>(1, true)) == StringTable5.Lookup(-844756260))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Formats the given number character by character.
    /// </summary>
    /// <param name="num">The number to be formatted.</param>
    /// <returns>String value of the given number.</returns>
    public static string FormatNumber(double num)
    {
        // The number is formatted first. Each character is then copied, with one literal replaced
        // by another, so the replacement applies to every occurrence.
        string text = ObjectFormatter.ggpu(num);
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            string text2 = TextHelper.CharAt(text, i);
            stringBuilder.Append(ObjectFormatter.ggpu((text2 == StringTable5.Lookup(-844753871)) ? StringTable5.Lookup(-844757322) : text2));
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Reads the index of the next marker character.
    /// </summary>
    /// <param name="str">The string.</param>
    /// <returns>Index of the next marker character, or -1.</returns>
    public static int IndexOfMarker(string str)
    {
        // Same scan as HasMarkerChar, but returns the position of the first match. An empty string
        // gives -1.
        int num = str.Length;
        for (int i = 0; i < num; i++)
        {
            if (TextHelper.Substring(str, i, new Tolerance<int>(1, true)) == StringTable5.Lookup(-844756260))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Checks whether the speicifed code represents RTL character
    /// </summary>
    /// <param name="code">Character code</param>
    /// <returns>
    ///     <c>True</c>  if the speicifed code represents RTL character, otherwise <c>false</c>.
    /// </returns>
    public static bool IsRightToLeft(int code)
    {
        // Only the Arabic and Hebrew ranges below count as right-to-left.
        if (IsArabicRange(code) || IsHebrewRange(code))
        {
            return true;
        }

        return false;
    }

    public static bool IsArabicRange(int code)
    {
        // In hex: U+0600–U+06FF, U+0750–U+077F, U+FB50–U+FDFF and U+FE70–U+FEFF.
        if ((code >= 1536 && code <= 1791) || (code >= 1872 && code <= 1919) || (code >= 64336 && code <= 65023) || (code >= 65136 && code <= 65279))
        {
            return true;
        }

        return false;
    }

    public static bool IsHebrewRange(int code)
    {
        // U+0590–U+05FF in hex.
        if (code >= 1424 && code <= 1535)
        {
            return true;
        }

        return false;
    }

    public static bool IsIdeographic(int code)
    {
        // In hex: U+4E00–U+9FFF, U+3000–U+303F, U+3400–U+4DBF, U+20000–U+2A6DF, U+2A700–U+2B73F,
        // U+2B740–U+2B81F, U+2B820–U+2CEAF, U+F900–U+FAFF and U+2F800–U+2FA1F. The ranges above
        // U+FFFF match only when the caller passes a full code point rather than a single UTF-16
        // unit.
        if ((code >= 19968 && code <= 40959) || (code >= 12288 && code <= 12351) || (code >= 13312 && code <= 19903) || (code >= 131072 && code <= 173791) || (code >= 173824 && code <= 177983) || (code >= 177984 && code <= 178207) || (code >= 178208 && code <= 183983) || (code >= 63744 && code <= 64255) || (code >= 194560 && code <= 195103))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks whether a tag denotes the default value.
    /// </summary>
    /// <param name="tag">The tag.</param>
    /// <returns>True if the tag denotes the default value, otherwise False</returns>
    public static bool IsDefaultValue(string tag)
    {
        // True only when the tag equals one of the two literals exactly. A null tag gives false.
        if (tag != StringTable5.Lookup(-844757322) && tag != StringTable5.Lookup(-844318319))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks whether a tag denotes an empty value.
    /// </summary>
    /// <param name="tag">The tag.</param>
    /// <returns>True if the tag denotes an empty value.</returns>
    public static bool IsEmptyValue(string tag)
    {
        // True only when the tag equals one of the two literals exactly.
        if (tag != StringTable5.Lookup(-844753871) && tag != StringTable5.Lookup(-843739796))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks whether a tag is the zero literal.
    /// </summary>
    /// <param name="tag">The tag.</param>
    /// <returns>True if the tag is the zero literal.</returns>
    public static bool IsZeroLiteral(string tag)
    {
        return tag == StringTable5.Lookup(-844756051);
    }

    /// <summary>
    /// Checks whether the char is the specified string.
    /// </summary>
    /// <param name="str">The string.</param>
    /// <param name="chr">Character to be checked.</param>
    /// <returns>True if the string contains the specified char.</returns>
    public static bool ContainsChar(string str, string chr)
    {
        int num = str.Length;
        for (int i = 0; i < num; i++)
        {
            if (TextHelper.Substring(str, i, new Tolerance<int>(1, true)) == chr)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when the input has at least 5 characters, starts with one of two allowed literals, and
    /// every later character equals the previous one. All characters therefore equal the first. For
    /// example, five copies of an allowed character give true, and four give false.
    /// </summary>
    public static bool IsRepeatedPattern(string input)
    {
        int num = input.Length;
        string text = string.Empty;
        string anObject = string.Empty;
        // Shorter inputs are rejected before any character is read.
        if (num < 5)
        {
            return false;
        }

        for (int i = 0; i < num; i++)
        {
            text = TextHelper.Substring(input, i, new Tolerance<int>(1, true));
            if (i == 0)
            {
                if (text != StringTable5.Lookup(-844748075) && text != StringTable5.Lookup(-844757322))
                {
                    return false;
                }
            }
            else if (anObject != text)
            {
                return false;
            }

            anObject = text;
        }

        return true;
    }

    /// <summary>
    /// Gets the character at the specified index, or null for an empty text.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="index">The index.</param>
    /// <returns></returns>
    public static string CharAt(string text, int index)
    {
        // Only the empty string gives null. Any other text goes straight to the substring call.
        if (text == string.Empty)
        {
            return null;
        }

        return TextHelper.Substring(text, index, new Tolerance<int>(1, true));
    }

    public static bool IsNumericString(string input)
    {
        string anObject = null;
        // Null gives false. An empty string passes the loop untouched and is rejected by the
        // length check below.
        if (input == null)
        {
            return false;
        }

        int num = input.Length;
        for (int i = 0; i < num; i++)
        {
            anObject = TextHelper.Substring(input, i, new Tolerance<int>(1, true));
            // A leading literal is skipped only when it is the first character and more characters
            // follow. On its own it must still pass the digit test.
            if (i != 0 || anObject != StringTable5.Lookup(-844748075) || num <= 1)
            {
                if (!IsDigit(TextHelper.CharIndexAt(input, i).ctdp) || anObject == StringTable5.Lookup(-844756260) || anObject == StringTable5.Lookup(-844753871) || anObject == StringTable5.Lookup(-844757322))
                {
                    return false;
                }
            }
        }

        if (input.Length == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks whether the text is numeric and does not start with the sign marker,
    /// unless the marker is the whole text.
    /// </summary>
    /// <param name="input">The input text.</param>
    /// <returns></returns>
    public static bool IsSignedNumber(string input)
    {
        string text = TextHelper.Substring(input, 0, new Tolerance<int>(1, true));
        // The first character is read before the numeric test runs.
        if (IsNumericString(input) && ((text != StringTable5.Lookup(-844755877)) || (text == StringTable5.Lookup(-844755877) && input.Length == 1)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Determines whether the character is decimal number
    /// </summary>
    /// <param name="chr">The character to test.</param>
    /// <returns>
    ///     <c>true</c> if the character is decimal number; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsDigit(int chr)
    {
        // XOR with 48 maps '0'..'9' (48..57) onto 0..9. Every other non-negative code gives 10 or
        // more. For example, 58 gives 10 and 47 gives 31.
        return (chr ^ 48) < 10;
    }

    /// <summary>
    /// Determines whether the string has at least one Hebrew character in it.
    /// </summary>
    /// <param name="str">The line.</param>
    /// <returns>
    ///     <c>true</c> if the line contains a Hebrew character; otherwise, <c>false</c>.
    /// </returns>
    public static bool ContainsLetter(string str)
    {
        for (int i = 0; i < str.Length; i++)
        {
            // Only the Hebrew range is tested. Arabic characters give false here.
            if (IsHebrewRange(TextHelper.CharIndexAt(str, i).ctdp))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Determines whether the string has at least one number in it.
    /// </summary>
    /// <param name="str">The line.</param>
    /// <returns>
    ///     <c>true</c> if the line contains number; otherwise, <c>false</c>.
    /// </returns>
    public static bool ContainsDigit(string str)
    {
        for (int i = 0; i < str.Length; i++)
        {
            if (IsDigit(TextHelper.CharIndexAt(str, i).ctdp))
            {
                return true;
            }
        }

        return false;
    }

    public static string JoinChars(string input)
    {
        string text = string.Empty;
        for (int i = 0; i < input.Length; i++)
        {
            text = ValueConverter2.cqab(TextHelper.Substring(input, i, new Tolerance<int>(1, true)), text);
        }

        return text;
    }

    public static bool IsAlphabetic(string str)
    {
        if (ObjectFormatter.ggpw(str).ctdq)
        {
            return true;
        }

        return false;
    }

    public static bool HasCasing(string str)
    {
        // Text with no cased letters, such as digits or punctuation, has equal upper and lower
        // forms and gives false. "a" gives true.
        if (str.ToUpperInvariant() != str.ToLowerInvariant())
        {
            return true;
        }

        return false;
    }

    public static bool ContainsKeyword(string str)
    {
        // Any index above -1 counts as found, so this agrees with IndexOfKeyword.
        return LiteralTable.evjh(str, default(Tolerance<int>)) > -1;
    }

    public static int IndexOfKeyword(string str)
    {
        return LiteralTable.evjh(str, default(Tolerance<int>));
    }

    public static bool IsSpaceAt(string str, int i)
    {
        // Codes 9 to 13 are the ASCII tab, line feed, vertical tab, form feed and carriage return.
        // The value 32, the space, is tested through cpzi.
        if ((TextHelper.CharIndexAt(str, i).ctdp > 8 && TextHelper.CharIndexAt(str, i).ctdp < 14) || ValueConverter2.cpzi(TextHelper.CharIndexAt(str, i).ctdt(), 32))
        {
            return true;
        }

        return false;
    }

    public static string TrimLeading(string str)
    {
        return str.TrimStart();
    }

    public static string TrimTrailing(string str)
    {
        return str.TrimEnd();
    }

    public static string TrimBoth(string str)
    {
        return str.Trim();
    }
}
