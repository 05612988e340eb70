/*
 * Static text routines used by the cell code: null-or-empty tests, quote-aware counting and
 * splitting, wildcard matching, text and font measurement, and fixed-count string reads. The
 * wildcard rules are shared: '?' matches one character, '*' matches any run, and '~' before '*' or
 * '?' makes that character literal. Match and IsEqual walk the pattern themselves and hand the
 * part after each '*' to MatchStar. ProcessAsRegString instead turns the pattern into a Regex, an
 * unescaped string, or null. In Count and Split, a doubled quote inside quotes stands for one
 * literal quote.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Helper
{
    /// <summary>
    /// 字符串辅助对象
    /// </summary>
    public class StringHelper
    {
        /// <summary>
        /// 判断字符串是否为空
        /// </summary>
        /// <param name="str">待判断的字符串</param>
        /// <returns>布尔</returns>
        internal static bool IsEmpty(string str)
        {
            // Only null and the zero-length string count as empty; " " returns false.
            return str == null || str == "";
        }

        /// <summary>
        /// 从start到结束为止,统计字符ch的个数
        /// </summary>
        internal static int Count(char[] chs, int startIndex, int end, char ch)
        {
            // Counts ch in chs from startIndex up to, but not including, end, passing over quoted
            // sections. For a,"b,c",d over the whole array with ch ',' the result is 2, because
            // the comma inside the quotes is skipped.
            int n = 0;
            for (int i = startIndex; i < end; i++)
            {
                if (chs[i] == ch)
                {
                    n++;
                }
                else if (chs[i] == '\"')
                {
                    // Steps past the opening quote and scans to the closing one. This inner scan
                    // is bounded by chs.Length rather than end, so a quoted run can carry i past
                    // end, and an unclosed quote consumes the rest of the array.
                    i++;
                    for (; i < chs.Length; i++)
                    {
                        if (chs[i] == '\"')
                        {
                            // A doubled quote is an escaped quote, so both characters are stepped
                            // over and the scan goes on. A single quote ends the run, and the
                            // outer loop's i++ moves past it.
                            if (((i + 1) < chs.Length) && (chs[i + 1] == '\"'))
                            {
                                i++;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// 分割字符串，并排除在""之间的ch字符
        /// </summary>
        internal static string[] Split(string str, char ch)
        {
            // Without a quote this is plain String.Split, so "a,,b" gives three parts and an empty
            // string gives one empty part. A string containing a quote is split only outside quoted
            // sections; the quotes are dropped and a doubled quote inside them is kept as one.
            if (str.IndexOf('\"') != -1)
            {
                // Builds each part in sb; a separator outside quotes closes the current part and
                // starts a new one. For x,"y,z",w split on ',' the parts are x, y,z and w.
                var chs = str.ToCharArray();
                var alist = new System.Collections.ArrayList();
                var sb = new StringBuilder(chs.Length);
                for (int i = 0; i < chs.Length; i++)
                {
                    if (chs[i] == ch)
                    {
                        alist.Add(sb.ToString());
                        sb = new StringBuilder(chs.Length);
                    }
                    else if (chs[i] == '\"')
                    {
                        // Inside quotes the separator is copied as text. Characters after the
                        // closing quote join the same part, so a"b"c yields abc.
                        i++;
                        for (; i < chs.Length; i++)
                        {
                            if (chs[i] == '\"')
                            {
                                if (((i + 1) < chs.Length) && (chs[i + 1] == '\"'))
                                {
                                    sb.Append('\"');
                                    i++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                sb.Append(chs[i]);
                            }
                        }
                    }
                    else sb.Append(chs[i]);
                }
                // The last part is always added, so a trailing separator leaves an empty final
                // part, as String.Split does.
                alist.Add(sb.ToString());
                return (string[])alist.ToArray(typeof(string));
            }
            return str.Split(ch);
        }

        /// <summary>
        /// Finds where the pattern after a '*' lands in the text; i indexes the pattern just past
        /// the star, j the current text position. Callers read the returned index three ways:
        /// str2.Length - 1 means the rest of the pattern matched up to the end of the text; a
        /// larger value means the text ran out or no match was found; a smaller value means the
        /// pattern ended before the text.
        /// </summary>
        internal static int MatchStar(char[] lookupValue, char[] str2, int i, int j)
        {
            // Extra '*' and '?' right after the star are skipped, so a '?' here consumes no text
            // character. If nothing but these remains, the star swallows the rest of the text.
            for (; i < lookupValue.Length; i++)
            {
                if (lookupValue[i] == '*' || lookupValue[i] == '?')
                {
                    continue;
                }
                else
                {
                    break;
                }
            }
            if (i >= lookupValue.Length)
            {
                return str2.Length - 1;
            }
            // Scans the text for the first remaining pattern character. After it, pattern
            // characters other than '*' are compared literally, so '?' and '~' past this point
            // match only themselves.
            for (; j < str2.Length; j++)
            {
                if (lookupValue[i] == str2[j])
                {
                    bool flag = true;
                    int o = j + 1;
                    for (int k = i + 1; k < lookupValue.Length; k++, o++)
                    {
                        if (lookupValue[k] == '*')
                        {
                            // Another '*' either accepts the rest of the text, when it is the last
                            // pattern character, or restarts the search by recursion from the next
                            // pattern position and text index o.
                            if ((k + 1) == lookupValue.Length)
                            {
                                return str2.Length - 1;
                            }
                            return MatchStar(lookupValue, str2, k + 1, o);
                        }
                        else if (o >= str2.Length)
                        {
                            // The text ended while pattern characters remained; o is then at least
                            // str2.Length, which callers treat as no match.
                            return o;
                        }
                        else if (lookupValue[k] != str2[o])
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        // The whole remaining pattern matched, and o - 1 is the last text index
                        // used. For pattern a*bc and text axxbc the search starts at j 1, finds b
                        // at 3, matches c at 4 and returns 4, the text length minus one.
                        return o - 1;
                    }
                }
            }
            // No occurrence of the pattern character was found from j on, so j equals str2.Length
            // here.
            return j;
        }

        /// <summary>
        /// 比较
        /// </summary>
        public static int Match(string lookupValue, string str2, bool ignoreCase)
        {
            // Returns 0 when the text matches the pattern; otherwise it returns 1 or -1 from the
            // first differing character or from which side runs out first. Pattern ab against text
            // abc gives -1, and abc against ab gives 1. With ignoreCase both strings are
            // upper-cased first, so the ordering then uses upper-case code values.
            if (ignoreCase)
            {
                lookupValue = lookupValue.ToUpper();
                str2 = str2.ToUpper();
            }

            var chs = lookupValue.ToCharArray();
            var str = str2.ToCharArray();
            int m = chs.Length;
            int n = str.Length;

            int i = 0;
            int j = 0;
            for (; i < m; i++, j++)
            {
                // The text is used up: only a trailing run of '*' still matches; otherwise the
                // shorter text sorts lower, so 1.
                if (j >= n)
                {
                    if (new String(chs, i, m - i).TrimEnd('*').Length == 0)
                    {
                        return 0;
                    }
                    return 1;
                }
                switch (chs[i])
                {
                    case '~':
                        // '~' makes a following '*' or '?' compare as that literal character;
                        // before any other character the '~' itself is compared.
                        if ((i + 1) < m && (chs[i + 1] == '*' || chs[i + 1] == '?'))
                        {
                            i++;
                        }
                        if (chs[i] > str[j]) return 1;
                        if (chs[i] < str[j]) return -1;
                        break;
                    case '?':
                        break;
                    case '*':
                        // A trailing '*' accepts whatever text remains.
                        if ((i + 1) == m) return 0;
                        if (chs[i + 1] == '*')
                        {
                            // Of two consecutive stars the first consumes no text: j is stepped
                            // back so the loop's j++ leaves it in place for the next '*'.
                            j--;
                        }
                        else
                        {
                            // From here the result depends only on MatchStar. Pattern a*bc gives 0
                            // for axxbc, -1 for axxbcd (text left over) and 1 for axxb (text too
                            // short).
                            j = MatchStar(chs, str, i + 1, j);
                            if (j >= n)
                            {
                                return 1;
                            }
                            else if (j == n - 1)
                            {
                                return 0;
                            }
                            else return -1;
                        }
                        break;
                    default:
                        if (chs[i] > str[j]) return 1;
                        if (chs[i] < str[j]) return -1;
                        break;
                }
            }
            // The pattern is used up but text remains, so the pattern sorts lower.
            if (j < n) return -1;
            return 0;
        }

        /// <summary>
        /// 判断两个字符串是否匹配
        /// </summary>
        public static bool IsEqual(string lookupValue, string str2, bool ignoreCase)
        {
            // Takes the same steps as Match and returns true exactly where Match would return 0;
            // ignoreCase upper-cases both strings first.
            if (ignoreCase)
            {
                lookupValue = lookupValue.ToUpper();
                str2 = str2.ToUpper();
            }

            var chs = lookupValue.ToCharArray();
            var str = str2.ToCharArray();
            int m = chs.Length;
            int n = str.Length;

            int i = 0;
            int j = 0;
            for (; i < m; i++, j++)
            {
                if (j >= n)
                {
                    if (new String(chs, i, m - i).TrimEnd('*').Length == 0)
                    {
                        return true;
                    }
                    return false;
                }
                switch (chs[i])
                {
                    case '~':
                        if ((i + 1) < m && (chs[i + 1] == '*' || chs[i + 1] == '?'))
                        {
                            i++;
                        }
                        if (chs[i] != str[j]) return false;
                        break;
                    case '?':
                        break;
                    case '*':
                        if ((i + 1) == m) return true;
                        if (chs[i + 1] == '*')
                        {
                            j--;
                        }
                        else
                        {
                            j = MatchStar(chs, str, i + 1, j);
                            if (j >= n)
                            {
                                return false;
                            }
                            else if (j == n - 1)
                            {
                                return true;
                            }
                            else return false;
                        }
                        break;
                    default:
                        if (chs[i] != str[j]) return false;
                        break;
                }
            }
            if (j < n)
            {
                return false;
            }
            else return true;
        }

        /// <summary>
        /// 反转字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns>字符串</returns>
        internal static String Reverse(String str)
        {
            // Reverses char by char, so abc becomes cba.
            var st = new StringBuilder();
            var chs = str.ToCharArray();
            for (int i = chs.Length - 1; i >= 0; i--)
            {
                st.Append(chs[i]);
            }
            return st.ToString();
        }

        /// <summary>
        /// 取得文本的显示长度
        /// </summary>
        internal static int GetStringWidth(string text, Font cellFont)
        {
            // Without a font, text is measured as regular Arial at size 10. Otherwise bold, italic
            // and strikeout carry over, and any underline type other than None becomes plain
            // Underline.
            var fontStyle = System.Drawing.FontStyle.Regular;
            float fontSize = 10;
            String fontName = "Arial";
            if (cellFont != null)
            {
                if (cellFont.IsBold) fontStyle |= System.Drawing.FontStyle.Bold;
                if (cellFont.IsItalic) fontStyle |= System.Drawing.FontStyle.Italic;
                if (cellFont.IsStrikeout) fontStyle |= System.Drawing.FontStyle.Strikeout;
                if (cellFont.Underline != FontUnderlineType.None) fontStyle |= System.Drawing.FontStyle.Underline;
                fontName = cellFont.Name;
                fontSize = (float)cellFont.DoubleSize;
            }
            // Both the width and its unit come from PalDrawingUtil.GetStringWidth.
            int w = PalDrawingUtil.GetStringWidth(text, fontName, fontSize, fontStyle);
            return w;
        }
        /// <summary>
        /// 取得字体的显示高度
        /// </summary>
        internal static int GetFontHeight(Font cellFont)
        {
            // Uses the same fallback font and style mapping as GetStringWidth, so keep the two
            // methods in step.
            var fontStyle = System.Drawing.FontStyle.Regular;
            float fontSize = 10;
            String fontName = "Arial";
            if (cellFont != null)
            {
                if (cellFont.IsBold) fontStyle |= System.Drawing.FontStyle.Bold;
                if (cellFont.IsItalic) fontStyle |= System.Drawing.FontStyle.Italic;
                if (cellFont.IsStrikeout) fontStyle |= System.Drawing.FontStyle.Strikeout;
                if (cellFont.Underline != FontUnderlineType.None) fontStyle |= System.Drawing.FontStyle.Underline;
                fontName = cellFont.Name;
                fontSize = (float)cellFont.DoubleSize;
            }
            int w = PalDrawingUtil.GetFontHeight(fontName, fontSize, fontStyle);
            return w;
        }

        /// <summary>
        /// count is a character count. In Unicode mode it reads 2 * count bytes decoded as
        /// little-endian UTF-16; otherwise it reads count bytes decoded as ASCII, where bytes above
        /// 127 come out as '?'. If the stream ends early, ReadBytes returns fewer bytes and the
        /// string is shorter.
        /// </summary>
        internal static string ReadString(System.IO.BinaryReader reader, int count, bool IsUnicode)
        {
            if (IsUnicode)
            {
                var bytes = reader.ReadBytes(count * 2);
                return Encoding.Unicode.GetString(bytes);
            }
            else
            {
                var bytes = reader.ReadBytes(count);
                return Encoding.ASCII.GetString(bytes);
            }
        }

        /// <summary>
        /// Returns a pair: [true, false] as soon as an unescaped '*' or '?' is found, otherwise
        /// [false, whether any ~* or ~? escape was seen]. For example, a~*b gives [false, true] and
        /// a~*b* gives [true, false].
        /// </summary>
        private static bool[] CheckRegString(char[] chs)
        {
            bool flag = false;
            for (int i = 0; i < chs.Length; i++)
            {
                switch (chs[i])
                {
                    case '*':
                    case '?':
                        return new bool[] { true, false };
                    case '~':
                        if ((i + 1) < chs.Length && (chs[i + 1] == '*' || chs[i + 1] == '?'))
                        {
                            flag = true;
                            // Skipping the escaped character keeps it from counting as a wildcard.
                            i++;
                        }
                        break;
                }
            }
            return new bool[] { false, flag };
        }

        /// <summary>
        /// Returns a Regex when the value holds an unescaped wildcard. If it holds only ~* or ~?
        /// escapes, it returns the value with the escaping tildes removed. If it has neither, as
        /// with abc or a~b, it returns null.
        /// </summary>
        public static object ProcessAsRegString(String value, bool ignoreCase, bool constrainHeadTail)
        {
            var chs = value.ToCharArray();

            var res = CheckRegString(chs);
            bool isRegString = res[0], isContainsFlag = res[1];
            if (isRegString)
            {
                var sb = new StringBuilder(chs.Length + chs.Length / 2);
                // With constrainHeadTail the regex is anchored at both ends, but a leading or
                // trailing '*' leaves that end open: a*b? becomes ^a.*b.$ and *abc becomes .*abc$.
                if (constrainHeadTail && chs[0] != '*')
                {
                    sb.Append('^');
                }
                for (int i = 0; i < chs.Length; i++)
                {
                    switch (chs[i])
                    {
                        case '*':
                            // A run of stars becomes a single .*, because a '*' is skipped when sb
                            // already ends in .*.
                            if (sb.Length < 2 || sb[sb.Length - 1] != '*' || sb[sb.Length - 2] != '.')
                            {
                                sb.Append('.');
                                sb.Append(chs[i]);
                            }
                            break;
                        case '~':
                            // ~* and ~? become the escaped regex literals \* and \?; a '~' before
                            // anything else is kept as a plain '~'.
                            if (i + 1 < chs.Length && (chs[i + 1] == '*' || chs[i + 1] == '?'))
                            {
                                i++;
                                sb.Append('\\');
                            }
                            sb.Append(chs[i]);
                            break;
                        case '?':
                            sb.Append('.');
                            break;

                        // Other regex metacharacters are escaped so they match literally.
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
                            sb.Append('\\');
                            sb.Append(chs[i]);
                            break;
                        default:
                            sb.Append(chs[i]);
                            break;
                    }
                }
                // When constrainHeadTail is set, sb holds at least two characters here, since it
                // starts with '^' or with the .* of a leading star.
                if (constrainHeadTail && (sb[sb.Length - 1] != '*' || sb[sb.Length - 2] != '.'))
                {
                    sb.Append('$');
                }
                // Option value 0 is RegexOptions.None, so case then matters.
                return new Regex(sb.ToString(), (ignoreCase ? RegexOptions.IgnoreCase : 0));
            }
            else if (isContainsFlag)
            {
                var sb = new StringBuilder(chs.Length);
                for (int i = 0; i < chs.Length; i++)
                {
                    switch (chs[i])
                    {
                        case '~':
                            {
                                // Only the escaping '~' is dropped, so a~*b becomes a*b; a '~'
                                // before any other character stays.
                                if (i + 1 < chs.Length && (chs[i + 1] == '*' || chs[i + 1] == '?'))
                                {
                                    i++;
                                    sb.Append(chs[i]);
                                }
                                else
                                {
                                    sb.Append(chs[i]);
                                }
                            }
                            break;
                        default:
                            sb.Append(chs[i]);
                            break;
                    }
                }
                return sb.ToString();
            }
            return null;
        }

    }
}
