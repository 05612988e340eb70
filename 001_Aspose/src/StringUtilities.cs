/*
 * Static string helpers for quote-aware counting and splitting, wildcard comparison with '*', '?'
 * and '~' escapes, reversal, font calls into RectangleHelper and fixed-length reads.
 * CompareWildcard and IsWildcardMatch walk pattern and text together and pass each '*' segment to
 * FindWildcardSegmentEnd. That method returns the last text index the rest of the pattern
 * consumes, and an index equal to the text's last position means success. BuildWildcardPattern
 * uses ScanWildcards to choose between a Regex, an unescaped string and null.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class StringUtilities {
    public StringUtilities() {
    }

    internal static bool IsNullOrEmpty(string text) {
        return text == null || text == string.Empty;
    }

    /// <summary>
    /// Counts target within chars from start up to end, skipping quoted runs; a doubled quote keeps
    /// a run open. A skip may go past end, up to chars.Length. Counting ',' over all of a,"b,c",d
    /// gives 2.
    /// </summary>
    internal static int CountChar(char[] chars, int start, int end, char target) {
        int num = 0;
        for (int j = start; j < end; j++) {
            if (chars[j] == target) {
                num++;
            } else if (chars[j] == '"') {
                for (j++; j < chars.Length; j++) {
                    if (chars[j] != '"') {
                        continue;
                    }
                    if (j + 1 >= chars.Length || chars[j + 1] != '"') {
                        break;
                    }
                    j++;
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Text without quotes is split directly; quoted text is scanned and split only outside
    /// quotes.
    /// </summary>
    internal static string[] SplitQuoted(string text, char separator) {
        // Quotes are dropped from the pieces, and a doubled quote inside them yields one quote. So
        // a;"b;c";d split on ';' gives a, b;c and d, and an unclosed quote runs to the end of the
        // text.
        if (text.IndexOf('"') != -1) {
            char[] array = text.ToCharArray();
            ArrayList arrayList = new ArrayList();
            StringBuilder stringBuilder = new StringBuilder(array.Length);
            for (int i = 0; i < array.Length; i++) {
                if (array[i] == separator) {
                    arrayList.Add(stringBuilder.ToString());
                    stringBuilder = new StringBuilder(array.Length);
                } else if (array[i] == '"') {
                    i++;
                    while (i < array.Length) {
                        if (array[i] != '"') {
                            stringBuilder.Append(array[i]);
                            i++;
                            continue;
                        }
                        if (i + 1 >= array.Length || array[i + 1] != '"') {
                            break;
                        }
                        stringBuilder.Append('"');
                        i++;
                        i++;
                    }
                } else {
                    stringBuilder.Append(array[i]);
                }
            }

            arrayList.Add(stringBuilder.ToString());
            string[] array2 = (string[])arrayList.ToArray(typeof(string));
            return array2;
        }

        // Without quotes this is String.Split, so empty input gives one empty piece.
        return text.Split(new char[]{separator});
    }

    /// <summary>
    /// Returns the last text index consumed by the pattern from patternIndex on, or a value at or
    /// past text.Length when no match is possible. Leading wildcards are skipped, and each text
    /// position that equals the first literal starts a trial; a later '*' recurses for the next
    /// segment. The first complete trial is kept in found, but one ending exactly at the last index
    /// wins at once.
    /// </summary>
    internal static int FindWildcardSegmentEnd(char[] pattern, char[] text, int patternIndex, int textIndex) {
        while (patternIndex < pattern.Length && (pattern[patternIndex] == '*' || pattern[patternIndex] == '?')) {
            patternIndex++;
        }

        if (patternIndex >= pattern.Length) {
            // Only wildcards are left, so the rest of the text is consumed.
            return text.Length - 1;
        }

        int found = -1;
        while (textIndex < text.Length) {
            if (pattern[patternIndex] == text[textIndex]) {
                bool flag = true;
                int num = textIndex + 1;
                for (int j = patternIndex + 1; j < pattern.Length; j++) {
                    if (pattern[j] == '*') {
                        if (j + 1 == pattern.Length) {
                            return text.Length - 1;
                        }
                        return StringUtilities.FindWildcardSegmentEnd(pattern, text, j + 1, num);
                    } else {
                        if (num >= text.Length) {
                            // The text ran out mid-segment; returning text.Length signals failure
                            // to the caller.
                            return num;
                        }
                        if (pattern[j] != text[num]) {
                            flag = false;
                            break;
                        }
                        num++;
                    }
                }

                if (flag) {
                    // num has moved past the last matched char, so it steps back to that char's
                    // index.
                    num--;
                    if (num == text.Length - 1) {
                        return num;
                    }
                    if (found == -1) {
                        found = num;
                    }
                }
            }
            textIndex++;
        }

        return found != -1 ? found : textIndex;
    }

    /// <summary>
    /// Walks pattern and text together. It returns 0 for a match, and otherwise 1 or -1 from the
    /// first differing char code or from which side ran out. With ignoreCase, both strings are
    /// upper-cased with the current culture. For *bc against abc, the '*' hands off to
    /// FindWildcardSegmentEnd, which returns 2, the last index, so the result is 0.
    /// </summary>
    public static int CompareWildcard(string pattern, string text, bool ignoreCase) {
        if (ignoreCase) {
            pattern = pattern.ToUpper();
            text = text.ToUpper();
        }

        char[] array = pattern.ToCharArray();
        char[] array2 = text.ToCharArray();
        int num = array.Length;
        int num2 = array2.Length;
        int i = 0;
        int num3 = 0;
        for (; i < num; i++, num3++) {
            // The text is exhausted, so this is a match only if the rest of the pattern is all
            // '*'.
            if (num3 >= num2) {
                if (new string(array, i, num - i).TrimEnd('*').Length == 0) {
                    return 0;
                }
                return 1;
            }
            char c2 = array[i];
            switch (c2) {
                case '*':
                    if (i + 1 == num) {
                        return 0;
                    }
                    // For "**", the text index is stepped back so that the loop's increment leaves
                    // it in place.
                    if (array[i + 1] == '*') {
                        num3--;
                        continue;
                    }
                    num3 = StringUtilities.FindWildcardSegmentEnd(array, array2, i + 1, num3);
                    if (num3 >= num2) {
                        return 1;
                    }
                    if (num3 == num2 - 1) {
                        return 0;
                    }
                    return -1;
                case '?':
                    continue;
                default:
                    if (c2 == '~') {
                        // '~' makes a following '*' or '?' literal; a '~' before anything else is
                        // compared as itself.
                        if (i + 1 < num && (array[i + 1] == '*' || array[i + 1] == '?')) {
                            i++;
                        }
                        if (array[i] > array2[num3]) {
                            return 1;
                        }
                        if (array[i] < array2[num3]) {
                            return -1;
                        }
                    } else {
                        if (array[i] > array2[num3]) {
                            return 1;
                        }
                        if (array[i] < array2[num3]) {
                            return -1;
                        }
                    }
                    break;
            }
        }

        // Text left over after the pattern ends gives -1.
        if (num3 < num2) {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Same walk as CompareWildcard but with a boolean result. The first argument is the one
    /// scanned for wildcards, and the second is matched against it, so IsWildcardMatch("a?c",
    /// "abc", false) returns true.
    /// </summary>
    public static bool IsWildcardMatch(string text, string expr, bool caseInsensitive) {
        if (caseInsensitive) {
            text = text.ToUpper();
            expr = expr.ToUpper();
        }

        char[] array = text.ToCharArray();
        char[] array2 = expr.ToCharArray();
        int num = array.Length;
        int num2 = array2.Length;
        int i = 0;
        int num3 = 0;
        for (; i < num; i++, num3++) {
            if (num3 >= num2) {
                if (new string(array, i, num - i).TrimEnd('*').Length == 0) {
                    return true;
                }
                return false;
            }
            char c = array[i];
            switch (c) {
                case '*':
                    if (i + 1 == num) {
                        return true;
                    }
                    if (array[i + 1] == '*') {
                        num3--;
                        continue;
                    }
                    num3 = StringUtilities.FindWildcardSegmentEnd(array, array2, i + 1, num3);
                    if (num3 >= num2) {
                        return false;
                    }
                    return num3 == num2 - 1;
                case '?':
                    continue;
                default:
                    if (c == '~') {
                        if (i + 1 < num && (array[i + 1] == '*' || array[i + 1] == '?')) {
                            i++;
                        }
                        if (array[i] != array2[num3]) {
                            return false;
                        }
                    } else if (array[i] != array2[num3]) {
                        return false;
                    }
                    break;
            }
        }

        return num3 >= num2;
    }

    internal static string Reverse(string text) {
        StringBuilder stringBuilder = new StringBuilder();
        char[] array = text.ToCharArray();
        for (int i = array.Length - 1; i >= 0; i--) {
            stringBuilder.Append(array[i]);
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Builds FontStyle flags from font, where any nonzero Underline sets the Underline flag, and
    /// uses DoubleSize as the size. A null font falls back to size 10, regular style and a
    /// StringTable name. The result is whatever RectangleHelper.vca returns for value in that font.
    /// </summary>
    internal static int GetFontHandle(string value, Aspose.Cells.Font font) {
        FontStyle fontStyle = FontStyle.Regular;
        float size = 10f;
        string text = StringTable.xjd(-301358822);
        if (font != null) {
            if (font.IsBold) {
                fontStyle |= FontStyle.Bold;
            }
            if (font.IsItalic) {
                fontStyle |= FontStyle.Italic;
            }
            if (font.IsStrikeout) {
                fontStyle |= FontStyle.Strikeout;
            }
            if (font.Underline != 0) {
                fontStyle |= FontStyle.Underline;
            }
            text = font.Name;
            size = (float)font.DoubleSize;
        }

        return RectangleHelper.vca(value, text, size, fontStyle);
    }

    /// <summary>
    /// Same font mapping as GetFontHandle, without a text value.
    /// </summary>
    internal static int GetFontHandleForFont(Aspose.Cells.Font font) {
        FontStyle fontStyle = FontStyle.Regular;
        float size = 10f;
        string text = StringTable.xjd(-301358822);
        if (font != null) {
            if (font.IsBold) {
                fontStyle |= FontStyle.Bold;
            }
            if (font.IsItalic) {
                fontStyle |= FontStyle.Italic;
            }
            if (font.IsStrikeout) {
                fontStyle |= FontStyle.Strikeout;
            }
            if (font.Underline != 0) {
                fontStyle |= FontStyle.Underline;
            }
            text = font.Name;
            size = (float)font.DoubleSize;
        }

        return RectangleHelper.vca(text, size, fontStyle);
    }

    /// <summary>
    /// length counts characters: UTF-16 little-endian reads 2 bytes for each, and ASCII reads one
    /// byte for each, with bytes above 0x7F decoded as '?'. A short stream yields a shorter string.
    /// </summary>
    internal static string ReadFixedString(BinaryReader reader, int length, bool unicode) {
        if (unicode) {
            byte[] bytes = reader.ReadBytes(length * 2);
            return Encoding.Unicode.GetString(bytes);
        }

        byte[] bytes2 = reader.ReadBytes(length);
        return Encoding.ASCII.GetString(bytes2);
    }

    /// <summary>
    /// Returns a pair of flags: whether an unescaped wildcard was found, then whether an escaped
    /// one was found. The scan stops at the first bare '*' or '?' and then reports false for the
    /// second flag, so a~*b gives false and true while a~*b? gives true and false.
    /// </summary>
    private static bool[] ScanWildcards(char[] chars) {
        bool flag = false;
        for (int i = 0; i < chars.Length; i++) {
            switch (chars[i]) {
                case '*':
                case '?':
                    return new bool[]{true, false};
                case '~':
                    if (i + 1 < chars.Length && (chars[i + 1] == '*' || chars[i + 1] == '?')) {
                        flag = true;
                        i++;
                    }
                    break;
            }
        }

        return new bool[]{false, flag};
    }

    /// <summary>
    /// Returns a Regex when bare wildcards exist, the text with its '~' escapes removed when only
    /// escaped wildcards exist, and null when there are none. Empty text therefore returns null.
    /// </summary>
    public static object BuildWildcardPattern(string text, bool ignoreCase, bool anchor) {
        char[] array = text.ToCharArray();
        bool[] array2 = StringUtilities.ScanWildcards(array);
        bool flag = array2[0];
        bool flag2 = array2[1];
        if (flag) {
            StringBuilder stringBuilder = new StringBuilder(array.Length + array.Length / 2);
            // With anchor, ^ and $ are added unless the text starts or ends with '*', so a*b?
            // becomes ^a.*b.$ .
            if (anchor && array[0] != '*') {
                stringBuilder.Append('^');
            }

            for (int i = 0; i < array.Length; i++) {
                switch (array[i]) {
                    // Regex metacharacters are escaped so that they match literally.
                    case '$':
                    case '(':
                    case ')':
                    case '+':
                    case '.':
                    case '[':
                    case '\\':
                    case ']':
                    case '^':
                    case '{':
                    case '|':
                    case '}':
                        stringBuilder.Append('\\');
                        stringBuilder.Append(array[i]);
                        break;
                    case '*':
                        // A run of '*' collapses into a single .* .
                        if (i != 0 && array[i - 1] == '*') {
                            continue;
                        }
                        stringBuilder.Append('.');
                        stringBuilder.Append(array[i]);
                        break;
                    case '?':
                        stringBuilder.Append('.');
                        break;
                    default:
                        stringBuilder.Append(array[i]);
                        break;
                }
            }

            if (anchor && array[array.Length - 1] != '*') {
                stringBuilder.Append('$');
            }

            return new Regex(stringBuilder.ToString(), ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        }

        // Escaped wildcard characters are appended without their '~'; other characters are kept.
        if (flag2) {
            StringBuilder stringBuilder2 = new StringBuilder(array.Length);
            for (int j = 0; j < array.Length; j++) {
                if (array[j] == '~' && j + 1 < array.Length && (array[j + 1] == '*' || array[j + 1] == '?')) {
                    j++;
                    stringBuilder2.Append(array[j]);
                } else {
                    stringBuilder2.Append(array[j]);
                }
            }

            return stringBuilder2.ToString();
        }

        return null;
    }
}
