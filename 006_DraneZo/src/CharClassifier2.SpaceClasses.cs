internal static partial class CharClassifier2 {
    /// <summary>
    /// Sorts a code point into five classes: 2 for NUL, 1 for line feed, 4 for tab, carriage return
    /// and space, 0 for other whitespace-like points, and 3 for everything else. Space matches its
    /// case before IsWhitespaceLike is reached, so it gets 4 rather than 0.
    /// </summary>
    public static int ClassifySpace(int codePoint) {
        if (codePoint == 0) {
            return 2;
        }
        switch (codePoint) {
        case 10:
            return 1;
        case 9:
        case 13:
        case 32:
            return 4;
        default:
            if (CharClassifier2.IsWhitespaceLike(codePoint)) {
                return 0;
            }
            return 3;
        }
    }
    /// <summary>
    /// Determines whether the specified code point is a space character.
    /// </summary>
    public static bool IsSpace(int codePoint) {
        if (codePoint == 32) {
            return true;
        }
        return CharClassifier2.IsUnicodeSpace(codePoint);
    }
    /// <summary>
    /// Determines whether the specified code point is a zero-width format character.
    /// </summary>
    public static bool IsZeroWidth(int codePoint) {
        if (codePoint == 8203 || codePoint == 8288) {
            return true;
        }
        return codePoint == 65279;
    }
    /// <summary>
    /// Determines whether the specified code point lies in U+2000..U+200B or is U+3000.
    /// </summary>
    public static bool IsUnicodeSpace(int codePoint) {
        if (codePoint < 8192 || codePoint > 8203) {
            return codePoint == 12288;
        }
        return true;
    }
    public static bool IsFormatOrSpace(int codePoint) {
        // Covers U+00A0, U+202F, U+3000, U+2060 and U+FEFF. The ordinary space and the U+2000
        // block are not included here; IsWhitespaceLike gets them through IsSpace.
        if (codePoint == 160 || codePoint == 8239 || codePoint == 12288 || codePoint == 8288) {
            return true;
        }
        return codePoint == 65279;
    }
    /// <summary>
    /// True only for U+0020 and U+00A0.
    /// </summary>
    public static bool IsSpaceOrNoBreak(int codePoint) {
        if (codePoint != 32) {
            return codePoint == 160;
        }
        return true;
    }
    /// <summary>
    /// The union of IsSpace and IsFormatOrSpace. Tab and line feed match neither, so they are not
    /// whitespace-like by this test.
    /// </summary>
    public static bool IsWhitespaceLike(int codePoint) {
        if (!CharClassifier2.IsSpace(codePoint)) {
            return CharClassifier2.IsFormatOrSpace(codePoint);
        }
        return true;
    }
    public static bool IsLineBreak(int codePoint) {
        // Covers LF, CR, U+0085, U+2028 and U+2029.
        if (codePoint == 10 || codePoint == 13) {
            return true;
        }
        if (codePoint != 133 && codePoint != 8232) {
            return codePoint == 8233;
        }
        return true;
    }
    public static string CodePointToString(int codePoint) {
        // Negative values, values above U+10FFFF and surrogates 0xD800–0xDFFF return a fixed table
        // string instead of throwing. BMP values become one char, and higher values become a
        // surrogate pair through ConvertFromUtf32.
        if (codePoint < 0 || codePoint > 0x10ffff || (codePoint >= 55296 && codePoint <= 57343)) {
            return StringTable5.Lookup(-845082433);
        }
        if (codePoint <= 65535) {
            return ((char)codePoint).ToString();
        }
        return char.ConvertFromUtf32(codePoint);
    }
}
