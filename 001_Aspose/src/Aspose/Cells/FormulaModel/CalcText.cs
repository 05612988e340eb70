/*
 * Implements text operations for formula calculation. The byte-counted routines (LENB, MIDB,
 * RIGHTB, REPLACEB, SEARCHB) count every char above 127 as two bytes through GetByteCount and take
 * 1-based byte positions, and RIGHTB builds on MIDB. ASC and DBCS move chars between code ranges
 * by arithmetic offsets and the JP_FULL_TO_HALF_MAP lookup. The rest are capitalization, space
 * trimming, control-char removal, Roman numerals and nth-occurrence search. All members are static
 * and no method writes shared state. Many routines return the input string itself when nothing
 * changes, so no new string is allocated.
 */
using Aspose.Cells.Helper;
using System;
using System.Collections.Generic;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal class CalcText
    {
        /// <summary>
        /// Indexed by c - 0x30A1 for c in 0x30A1..0x30F3, giving 83 entries. A nonzero entry is the
        /// single char ASC writes. A zero entry has no one-char replacement, so ASC either builds a
        /// two-char result from a neighbouring entry or keeps the char.
        /// </summary>
        private static readonly char[] JP_FULL_TO_HALF_MAP = new char[]{
            'ｧ','ｱ', 'ｨ', 'ｲ', 'ｩ', 'ｳ', 'ｪ', 'ｴ', 'ｫ', 'ｵ', 
            'ｶ', (char)0,
            'ｷ', (char)0,
            'ｸ', (char)0,
            'ｹ', (char)0,
            'ｺ', (char)0,
            'ｻ', (char)0,
            'ｼ', (char)0,
            'ｽ', (char)0,
            'ｾ', (char)0,
            'ｿ', (char)0,
            'ﾀ', (char)0,
            'ﾁ', (char)0,
            'ｯ',
            'ﾂ', (char)0,
            'ﾃ', (char)0,
            'ﾄ', (char)0,
            'ﾅ',
            'ﾆ',
            'ﾇ',
            'ﾈ',
            'ﾉ',
            'ﾊ', (char)0, (char)0,
            'ﾋ', (char)0, (char)0,
            'ﾌ', (char)0, (char)0,
            'ﾍ', (char)0, (char)0,
            'ﾎ', (char)0, (char)0,
            'ﾏ',
            'ﾐ',
            'ﾑ',
            'ﾒ',
            'ﾓ',
            'ｬ',
            'ﾔ',
            'ｭ',
            'ﾕ',
            'ｮ',
            'ﾖ',
            'ﾗ',
            'ﾘ',
            'ﾙ',
            'ﾚ',
            'ﾛ', (char)0,
            'ﾜ', (char)0, (char)0, 
            'ｦ',
            'ﾝ'
        };

        #region LENB MIDB
        /// <summary>
        /// Byte length of the whole array under GetByteCount's rule; a three-char array with one
        /// char above 127 gives 1 + 2 + 1 = 4.
        /// </summary>
        internal static int LENB(char[] chs)
        {
            int result = 0;
            for (int i = 0; i < chs.Length; ++i)
            {
                result += GetByteCount(chs[i]);
            }
            return result;
        }

        /// <summary>
        /// Same sum over the half-open range [start, end), which is empty when start &gt;= end;
        /// SEARCHB uses it to turn a char index into a byte offset.
        /// </summary>
        internal static int LENB(char[] chs, int start, int end)
        {
            int result = 0;
            for (; start < end; start++)
            {
                result += GetByteCount(chs[start]);
            }
            return result;
        }



        /// <summary>
        /// Returns up to num bytes starting at 1-based byte position start; empty text or num below
        /// 1 gives an empty string before any conversion.
        /// </summary>
        internal static string MIDB(string text, int start, int num)
        {
            if (text.Length < 1 || num < 1)
            {
                return "";
            }
            return MIDB(text.ToCharArray(), start, num);
        }

        internal static string MIDB(char[] chs, int start, int num)
        {
            if (chs.Length < 1 || num < 1)
            {
                return "";
            }
            // Turns start into the count of bytes to skip. The loop subtracts each char's byte
            // count, and the char that makes it negative holds the first wanted byte.
            start--;
            int byteCount;
            for (int i = 0; i < chs.Length; i++)
            {
                byteCount = GetByteCount(chs[i]);
                start -= byteCount;
                if (start < 0)
                {
                    char c = chs[i];
                    if (byteCount == 1)
                    {
                        if (num < 2)
                        {
                            return (chs[i].ToString());
                        }
                        num--;
                    }
                    else
                    {
                        // A two-byte char asked for only one byte gives a single space for the
                        // half char.
                        if (num < 2) return " ";
                        // -2 means the wanted byte is this char's first byte, so the whole char
                        // fits; -1 means it is the second byte, so a space stands for that half
                        // and uses one byte. Trace "a", a wide char, "b" with start 3 and num 2:
                        // the skip count 2 drops to 1 after 'a' and to -1 on the wide char, giving
                        // a space, and 'b' uses the last byte, so the result is " b".
                        if (start == -2)
                        {
                            if (num < 3)
                            {
                                return (chs[i].ToString());
                            }
                            num -= 2;
                        }
                        else
                        {
                            c = ' ';
                            num--;
                        }
                    }
                    StringBuilder sb = new StringBuilder(num);
                    sb.Append(c);
                    i++;

                    // Appends whole chars while bytes remain; a two-byte char that would overrun
                    // num by one byte is replaced by a space and ends the result.
                    for (; i < chs.Length; i++)
                    {
                        num -= GetByteCount(chs[i]);
                        if (num < 0)
                        {
                            sb.Append(' ');
                            break;
                        }
                        sb.Append(chs[i]);
                        if (num == 0)
                        {
                            break;
                        }
                    }
                    return sb.ToString();
                }
            }
            // start lies past the last byte.
            return "";
        }
        #endregion

        #region RIGHTB
        /// <summary>
        /// Takes the last num bytes by calling MIDB at byte position len - num + 1, and returns the
        /// text itself if it has fewer bytes than num. For "a" plus one wide char (3 bytes) and num
        /// 1, MIDB starts on byte 3, the wide char's second half, and gives a single space. num of
        /// 0 or below gives an empty string through MIDB.
        /// </summary>
        internal static string RIGHTB(string text, int num)
        {
            char[] chs = text.ToCharArray();
            int len = LENB(chs);
            if (len < num)
            {
                return text;
            }
            return MIDB(text, len - num + 1, num);
        }
        #endregion

        #region REPLACEB
        /// <summary>
        /// Replaces num bytes starting at 1-based byte position start with replace. Chars before
        /// start are copied unchanged; from the start char on, bytes are counted off num without
        /// copying, and the rest of the text follows replace. If the text ends before num bytes are
        /// used, or start lies past the end, replace is appended. "abc" with start 2, num 1 and
        /// replace "X" gives "aXc".
        /// </summary>
        internal static string REPLACEB(string text, int start, int num, string replace)
        {
            StringBuilder sb = new StringBuilder(text.Length + replace.Length);
            char[] chs = text.ToCharArray();
            start--;
            int byteCount;
            for (int i = 0; i < chs.Length; i++)
            {
                byteCount = GetByteCount(chs[i]);
                start -= byteCount;
                if (start < 0)
                {
                    if (byteCount == 1)
                    {
                        num--;
                    }
                    else
                    {
                        // -2 means the replaced part begins on this two-byte char's first byte and
                        // takes both bytes; otherwise it begins on the second byte, so the kept
                        // first half becomes a space.
                        if (start == -2)
                        {
                            num -= 2;
                        }
                        else
                        {
                            sb.Append(' ');
                            num--;
                        }
                    }
                    if (num <= 0)
                    {
                        // A negative num means the last char consumed was two-byte and only its
                        // first byte fell inside the range, so a space keeps its second half.
                        if (num < 0)
                        {
                            sb.Append(' ');
                        }
                        sb.Append(replace);
                        sb.Append(chs, i + 1, chs.Length - i - 1);
                        return sb.ToString();
                    }
                    i++;
                    for (; i < chs.Length; i++)
                    {
                        num -= GetByteCount(chs[i]);
                        if (num <= 0)
                        {
                            if (num < 0)
                            {
                                sb.Append(' ');
                            }
                            sb.Append(replace);
                            sb.Append(chs, i + 1, chs.Length - i - 1);
                            return sb.ToString();
                        }
                    }
                }
                else
                {
                    sb.Append(chs[i]);
                }
            }
            sb.Append(replace);
            return sb.ToString();
        }
        #endregion

        #region SEARCH
        /// <summary>
        /// Searches for find in source from 0-based char index start, ignoring case, and returns a
        /// 1-based position or the ValueInstance error node. A start at or past source's length
        /// gives that error, so an empty source always does.
        /// </summary>
        internal static IFormulaCalcNode SEARCH(string find, string source, int start)
        {
            if (start >= source.Length)
            {
                return FormulaNodeError.ValueInstance;
            }
            // ProcessAsRegString decides how find is used. A Regex result is matched from start,
            // any other non-null result is taken as the literal string to look for, and null keeps
            // find as given.
            object regFind = StringHelper.ProcessAsRegString(find, true, false);
            if (regFind != null)
            {
                if (regFind is System.Text.RegularExpressions.Regex)
                {
                    System.Text.RegularExpressions.Regex regex = (System.Text.RegularExpressions.Regex)regFind;
                    System.Text.RegularExpressions.Match m;
                    m = regex.Match(source, start);
                    if (m.Success)
                    {
                        return new FormulaCalcNodeDouble(m.Index + 1);
                    }
                    return FormulaNodeError.ValueInstance;
                }
                find = (string)regFind;
            }
            // Upper-casing both strings makes the literal comparison ignore case; the 0-based
            // IndexOf result is turned into a 1-based position.
            int idx = source.ToUpper().IndexOf(find.ToUpper(), start);
            if (idx > -1)
            {
                return new FormulaCalcNodeDouble(idx + 1);
            }
            return FormulaNodeError.ValueInstance;
        }

        /// <summary>
        /// Byte-counted search: start and the result are 1-based byte positions, and '?' in find
        /// matches any one char. It errors if the bytes from start cannot hold find, and an empty
        /// find returns start.
        /// </summary>
        internal static IFormulaCalcNode SEARCHB(string find, string source, int start)
        {
            char[] cFind = find.ToCharArray();
            char[] cSource = source.ToCharArray();
            if (start + LENB(cFind) - 1 > LENB(cSource))
            {
                return FormulaNodeError.ValueInstance;
            }
            if (cFind.Length == 0)
            {
                return new FormulaCalcNodeDouble(start);
            }
            int sLen = cSource.Length;
            int fLen = cFind.Length;
            // next, also reached as x, is a failure table in the Knuth-Morris-Pratt style: next[i]
            // is where matching resumes in find after a mismatch at find[i], and -1 means advance
            // in source. While the table is built, '?' counts as equal to anything.
            int[] next = new int[fLen];
            // fLen is lowered by one while building because each step writes x[i] after i++; it is
            // restored afterwards.
            fLen--;
            int[] x = next;
            int j, i;
            i = 0;
            j = -1;
            x[0] = -1;
            while (i < fLen)
            {
                if (j == -1 || cFind[j] == '?' || cFind[i] == cFind[j])
                {
                    i++; j++;
                    x[i] = j;
                }
                else
                {
                    j = x[j];
                }
            }
            fLen++;
            i = 0;
            // start is a 1-based byte position, so chars are skipped until start - 1 bytes are passed.
            for (int b = start - 1; b > 0 && i < sLen; i++)
            {
                b -= GetByteCount(cSource[i]);
            }
            j = 0;
            // Scans from the char reached by the skip. On a mismatch j falls back through next,
            // and j == -1 moves both indexes on.
            while (i < sLen && j < fLen)
            {
                if (j == -1 || cFind[j] == '?' || cSource[i] == cFind[j])
                {
                    i++; j++;
                }
                else
                {
                    j = next[j];
                }
            }
            // On a full match i is just past it, so i - fLen is its first char and LENB over the
            // chars before it gives its byte offset. For source "a", a wide char, "b" and find
            // "b", the match ends at i = 3 and starts at char 2, LENB of the first two chars is 3,
            // and the result is 4.
            if (j >= fLen)
            {
                return new FormulaCalcNodeDouble(LENB(cSource, 0, i - fLen) + 1);
            }
            else
            {
                return FormulaNodeError.ValueInstance;
            }
        }
        #endregion

        #region ASC
        /// <summary>
        /// Replaces chars in 0xFF01..0xFF5E with the char 0xFEE0 lower (0xFF21 gives 0x41), 0x3000
        /// with a space, 0x30FC with the literal below, and chars in 0x30A1..0x30F3 through
        /// JP_FULL_TO_HALF_MAP. cs stays null and j stays -1 until the first char that changes.
        /// Then the text is copied and j, the write index, starts at that char. If nothing changes,
        /// the same string is returned.
        /// </summary>
        internal static string ASC(string text)
        {
            char[] cs = null;
            int j = -1;
            for (int i = 0; i < text.Length; ++i)
            {
                char c = text[i];
                if (c == 0x3000)
                {
                    if (j < 0)
                    {
                        cs = text.ToCharArray();
                        j = i;
                    }
                    cs[j++] = ' ';
                }
                else if (c > 0xff00 && c < 0xFF5F)
                {
                    if (j < 0)
                    {
                        cs = text.ToCharArray();
                        j = i;
                    }
                    cs[j++] = (char)(c - 0xfee0);
                }
                else if (c == 0x30fc)
                {
                    if (j < 0)
                    {
                        cs = text.ToCharArray();
                        j = i;
                    }
                    cs[j++] = 'ｰ';
                }
                else if ((c >= 0x30A1 && c <= 0x30F3))
                {
                    char x = JP_FULL_TO_HALF_MAP[c - 0x30A1];
                    if (x > 0)
                    {
                        if (j < 0)
                        {
                            cs = text.ToCharArray();
                            j = i;
                        }
                        cs[j++] = x;
                    }
                    else if ((c >= 0x30AB && c <= 0x30c9))
                    {
                        // Some chars become two, so the buffer needs i + 2 * (remaining chars)
                        // slots. j == i means no two-char output has happened yet and the buffer
                        // is still the text's length, so it is enlarged. After the first two-char
                        // output j stays above i and the enlarged buffer already has room.
                        if (j < 0)
                        {
                            cs = new char[i + ((text.Length - i) << 1)];
                            text.CopyTo(0, cs, 0, i);
                            j = i;
                        }
                        else if (j == i)
                        {
                            char[] cTemp = new char[i + ((text.Length - i) << 1)];
                            Array.Copy(cs, 0, cTemp, 0, j);
                            cs = cTemp;
                        }
                        // Zero entries in 0x30AB..0x30C9 write the entry just before them,
                        // followed by 0xFF9E.
                        cs[j++] = JP_FULL_TO_HALF_MAP[c - 0x30A2];
                        cs[j++] = (char)0xff9e;
                    }
                    else if ((c >= 0x30CF && c <= 0x30DD))
                    {
                        if (j < 0)
                        {
                            cs = new char[i + ((text.Length - i) << 1)];
                            text.CopyTo(0, cs, 0, i);
                            j = i;
                        }
                        else if (j == i)
                        {
                            char[] cTemp = new char[i + ((text.Length - i) << 1)];
                            Array.Copy(cs, 0, cTemp, 0, j);
                            cs = cTemp;
                        }
                        // In 0x30CF..0x30DD, t = c % 3 picks the step back to a nonzero entry: t 1
                        // adds 0xFF9E and t 2 adds 0xFF9F, while t 0 entries are nonzero and
                        // handled above. 0x30D0 % 3 is 1, so the entry at 0x30D0 - 0x30A1 - 1 = 46
                        // is written, then 0xFF9E.
                        int t = c % 3;
                        cs[j++] = JP_FULL_TO_HALF_MAP[c - 0x30A1 - t];
                        cs[j++] = t == 1 ? (char)0xff9e : (char)0xff9f;
                    }
                    else
                    {
                        // The remaining zero entries are kept. They are written only once a buffer
                        // exists, since until then the text already holds them in place.
                        if (j > -1)
                        {
                            cs[j++] = c;
                        }
                    }
                }
                else
                {
                    if (j > -1)
                    {
                        cs[j++] = c;
                    }
                }
            }
            return j > -1 ? new string(cs, 0, j) : text;
        }
        #endregion

        #region DBCS
        /// <summary>
        /// Works the other way from ASC: each input char becomes at most one output char, so the
        /// buffer from ToCharArray never needs to grow. As in ASC, the buffer is made only at the
        /// first changed char, and the same string is returned if none changes. Chars from 0xFF66
        /// on map by offset and stride (&lt;&lt;1 or *3) into 0x30A1..0x30F3, so 0xFF76 gives
        /// 0x30AB.
        /// </summary>
        internal static string DBCS(string text)
        {
            char[] cs = null;
            int j = -1;
            for (int i = 0; i < text.Length; ++i)
            {
                char c = text[i];
                if (c == ' ')
                {
                    c = (char)0x3000;
                }
                else if (c > ' ' && c < 0x7f)
                {
                    c = (char)(c + 0xfee0);
                }
                else if (c >= 0x80 && c <= 0xbe)
                {
                    c = (char)(c + (0xff61 - 0x80));
                }
                else if (c == 0xff66)
                {
                    c = (char)0x30F2;
                }
                else if (c >= 0xff67 && c <= 0xff6b)
                {
                    c = (char)(0x30A1 + ((c - 0xff67) << 1));
                }
                else if (c >= 0xff6c && c <= 0xff6e)
                {
                    c = (char)(0x30E3 + ((c - 0xff6c) << 1));
                }
                else if (c == 0xff6f)
                {
                    c = (char)0x30C3;
                }
                else if (c == 0xff70)
                {
                    c = (char)0x30FC;
                }
                else if (c >= 0xff71 && c <= 0xff75)
                {
                    c = (char)(0x30A2 + ((c - 0xff71) << 1));
                }
                else if (c >= 0xff76 && c <= 0xff81)
                {
                    c = (char)(0x30AB + ((c - 0xff76) << 1));
                }
                else if (c >= 0xff82 && c <= 0xff85)
                {
                    c = (char)(0x30C4 + ((c - 0xff82) << 1));
                }
                else if (c >= 0xff86 && c <= 0xff8a)
                {
                    c = (char)(0x30CB + (c - 0xff86));
                }
                else if (c >= 0xff8b && c <= 0xff8f)
                {
                    c = (char)(0x30D2 + ((c - 0xff8b) * 3));
                }
                else if (c >= 0xff90 && c <= 0xff93)
                {
                    c = (char)(0x30DF + (c - 0xff90));
                }
                else if (c >= 0xff94 && c <= 0xff96)
                {
                    c = (char)(0x30E4 + ((c - 0xff94) << 1));
                }
                else if (c >= 0xff97 && c <= 0xff9b)
                {
                    c = (char)(0x30E9 + (c - 0xff97));
                }
                else if (c == 0xff9c)
                {
                    c = (char)0x30ef;
                }
                else if (c == 0xff9d)
                {
                    c = (char)(0x30F3);
                }
                else if (c == 0xff9e)
                {
                    // 0xFF9E after an output char adds 1 to that char and is itself dropped, so
                    // 0xFF76 then 0xFF9E gives 0x30AB + 1 = 0x30AC. With nothing written yet it
                    // becomes 0x309B. j > 0 implies the buffer exists.
                    if (j > 0)
                    {
                        cs[j - 1]++;
                        continue;
                    }
                    c = (char)0x309b;
                }
                else if ((c == 0xff9f))
                {
                    // 0xFF9F does the same but adds 2; with nothing written yet it becomes 0x309C.
                    if (j > 0)
                    {
                        cs[j - 1] += (char)0x02;
                        continue;
                    }
                    c = (char)0x309c;
                }
                else
                {
                    // Unmapped chars are written only once a buffer exists, since until then the
                    // text holds them in place.
                    if (j > -1)
                    {
                        cs[j++] = c;
                    }
                    continue;
                }
                if (j < 0)
                {
                    cs = text.ToCharArray();
                    j = i;
                }
                cs[j++] = c;
            }
            return j < 0 ? text : new string(cs, 0, j);
        }
        #endregion

        #region PROPER
        /// <summary>
        /// Capitalizes the first letter of each run of letters and lower-cases the rest. assigned
        /// is true when the previous char was a letter, so any non-letter, digits and apostrophes
        /// included, starts a new run: "hELLO o'neil 2nd" becomes "Hello O'Neil 2Nd". Letters that
        /// are neither upper nor lower case stay as they are but still continue a run.
        /// </summary>
        internal static string Proper(string str)
        {
            char[] cs = str.ToCharArray();
            bool assigned = false;
            char ch;
            for (int i = 0; i < cs.Length; i++)
            {
                ch = cs[i];
                if (Char.IsLetter(ch))
                {
                    if (Char.IsUpper(ch))
                    {
                        if (assigned)
                        {
                            cs[i] = char.ToLower(ch);
                        }
                        else
                        {
                            cs[i] = ch;
                        }
                    }
                    else if (Char.IsLower(ch))
                    {
                        if (assigned)
                        {
                            cs[i] = ch;
                        }
                        else
                        {
                            cs[i] = char.ToUpper(ch);
                        }
                    }
                    assigned = true;
                }
                else
                {
                    assigned = false;
                }
            }
            return new string(cs);
        }
        #endregion

        #region TRIM
        /// <summary>
        /// Spaces besides ' ' that Trim removes only when LangCode.IsEa(lid) is true.
        /// </summary>
        static bool IsSpace(char c)
        {
            return c == 0x3000 || c == 0xa0;
        }

        /// <summary>
        /// Finds the first s in str[1..end) that has ' ', 0x3000 or 0xA0 just before or after it, and
        /// returns the index where that pair starts, or -1. end must stay below str.Length so
        /// str[idx + 1] is in range, and starting at 1 keeps str[idx - 1] in range.
        /// </summary>
        static int SearchTrimmableSpace(char s, string str, int end)
        {
            int idx = str.IndexOf(s, 1, end - 1);
            if (idx < 0)
            {
                return -1;
            }
            while (true)
            {
                if (str[idx - 1] == ' ' || IsSpace(str[idx - 1]))
                {
                    return idx - 1;
                }
                // Moves to the char after s. If that char is a space, the pair starts at s itself,
                // which is idx - 1 after the increment; otherwise the search resumes from there.
                idx++;
                if (str[idx] == ' ' || IsSpace(str[idx]))
                {
                    return idx - 1;
                }
                idx = str.IndexOf(s, idx, end - idx);
                if (idx < 0)
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Removes leading and trailing spaces and collapses each inner run of spaces to one.
        /// Spaces are ' ', plus the two IsSpace chars when LangCode.IsEa(lid) is true. Null or
        /// empty input is returned as is. Each of the three branches below sets up chrs (a copy of
        /// str), xx (next index to read), yy (next index to write) and sp (whether the last written
        /// char was a space), and one compaction loop then finishes the work.
        /// </summary>
        internal static string Trim(string str, int lid)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            if (str.Length == 1)
            {
                return (str[0] == ' '
                    || (Aspose.Cells.Format.LangCode.IsEa(lid) && IsSpace(str[0])))
                    ? "" : str;
            }

            int xx;
            int yy;
            char[] chrs;
            bool sp;
            bool eaCheck = Aspose.Cells.Format.LangCode.IsEa(lid);

            // With a leading space, the first non-space char moves to index 0 and copying
            // continues after it; a string made only of spaces gives an empty string.
            if (str[0] == ' ' || (eaCheck && IsSpace(str[0])))
            {
                chrs = str.ToCharArray();
                xx = 1;
                while (true)
                {
                    if (xx < chrs.Length)
                    {
                        char c = chrs[xx];
                        if (c != ' '
                            && (!eaCheck || !IsSpace(c)))
                        {
                            chrs[0] = c;
                            yy = 1;
                            xx++;
                            break;
                        }
                        xx++;
                    }
                    else
                    {
                        return "";
                    }
                }
                sp = false;
            }
            else if (str[str.Length - 1] == ' ' || (eaCheck && IsSpace(str[str.Length - 1])))
            {
                chrs = str.ToCharArray();
                xx = 1;
                yy = 1;
                sp = false;
            }
            else
            {
                // With no space at either end, only adjacent spaces need work, so the earliest
                // pair is found, and str is returned unchanged if there is none. Each later search
                // is limited to before the pair already found, so yy ends at the earliest pair.
                if (eaCheck)
                {
                    yy = SearchTrimmableSpace(' ', str, str.Length - 1);
                    if (yy < 0)
                    {
                        yy = SearchTrimmableSpace((char)0x3000, str, str.Length - 1);
                    }
                    else
                    {
                        xx = SearchTrimmableSpace((char)0x3000, str, yy);
                        if (xx > 0)
                        {
                            yy = xx;
                        }
                    }
                    if (yy < 0)
                    {
                        yy = SearchTrimmableSpace((char)0xa0, str, str.Length - 1);
                    }
                    else
                    {
                        xx = SearchTrimmableSpace((char)0xa0, str, yy);
                        if (xx > 0)
                        {
                            yy = xx;
                        }
                    }
                    if (yy < 0)
                    {
                        return str;
                    }
                }
                else
                {
                    yy = str.IndexOf("  ");
                    if (yy < 0)
                    {
                        return str;
                    }
                }
                // The pair's first space stays at yy, writing resumes right after it, and reading
                // skips its second space. sp is true so that following spaces are dropped.
                xx = yy + 2;
                yy++;
                sp = true;
                chrs = str.ToCharArray();
            }

            for (; xx < chrs.Length; xx++)
            {
                // A space is kept only if the last written char was not one. Under IsEa the kept
                // char is the original 0x3000 or 0xA0, not ' '.
                if (chrs[xx] == ' ')
                {
                    if (sp)
                    {
                        continue;
                    }
                    else
                    {
                        chrs[yy++] = ' ';
                        sp = true;
                    }
                }
                else
                {
                    if (eaCheck && IsSpace(chrs[xx]))
                    {
                        if (sp)
                        {
                            continue;
                        }
                        else
                        {
                            chrs[yy++] = chrs[xx];
                            sp = true;
                        }
                    }
                    else
                    {
                        sp = false;
                        chrs[yy++] = chrs[xx];
                    }
                }
            }
            // Drops a kept trailing space. Trace "a  b " without IsEa: the trailing-space branch
            // starts at 1, writes ' ', skips the second space, writes 'b' and ' ', and this step
            // then drops the last space, giving "a b".
            if (sp)
            {
                yy--;
            }
            // If nothing was removed, the original string is returned.
            return yy < chrs.Length ? new string(chrs, 0, yy) : str;
        }
        #endregion

        #region CLEAN
        /// <summary>
        /// Removes chars below 32 and 0x7F, 0x81, 0x8D, 0x8F, 0x90 and 0x9D by compacting in place.
        /// j counts kept chars, and chars are moved down only after the first removal (assigned),
        /// since before that they are already in place. "a", tab, "b" gives "ab"; with nothing
        /// removed the input string is returned.
        /// </summary>
        internal static string Clean(string str)
        {
            char[] cs = str.ToCharArray();
            int j = 0;
            bool assigned = false;
            for (int i = 0; i < cs.Length; i++)
            {
                if (cs[i] > 31)
                {
                    switch (cs[i])
                    {
                        case '\x7f':
                        case '\x81':
                        case '\x8D':
                        case '\x8F':
                        case '\x90':
                        case '\x9D':
                            assigned = true;
                            break;
                        default:
                            if (assigned)
                            {
                                cs[j] = cs[i];
                            }
                            j++;
                            break;
                    }
                }
                else
                {
                    assigned = true;
                }
            }
            return assigned ? new string(cs, 0, j) : str;
        }
        #endregion

        #region ROMAN
        /// <summary>
        /// Converts n to Roman numerals greedily per decimal place. k runs 1000, 100, 10, with
        /// letters[i], letters[i + 1] and letters[i + 2] standing for k, k/2 and k/10. Each pass
        /// tries k, 9k/10, k/2 and 4k/10 in that order, and at k == 10 single units, writing the
        /// matching letters. n of 0 or less gives an empty string. 1994 gives M, CM, XC, IV:
        /// "MCMXCIV".
        /// </summary>
        internal static string Roman(int n, int form)
        {
            char[] letters = { 'M', 'D', 'C', 'L', 'X', 'V', 'I' };
            int val = 1000;
            char[] cs = new char[256];
            int k, j, i;

            for (k = val, j = i = 0; k > 1; k /= 10, i += 2)
            {
                while (true)
                {
                    if (n >= k)
                    {
                        cs[j++] = letters[i];
                        n -= k;
                    }
                    else if (n >= (k - k / 10))
                    {
                        cs[j++] = letters[i + 2];
                        cs[j++] = letters[i];
                        n -= (k - k / 10);
                    }
                    else if (n >= k / 2)
                    {
                        cs[j++] = letters[i + 1];
                        n -= k / 2;
                    }
                    else if (n >= (k / 2 - k / 10))
                    {
                        cs[j++] = letters[i + 2];
                        cs[j++] = letters[i + 1];
                        n -= (k / 2 - k / 10);
                    }
                    else if (k == 10)
                    {
                        cs[j++] = letters[i + 2];
                        n--;
                    }
                    else
                    {
                        break;
                    }
                    if (n <= 0)
                    {
                        break;
                    }
                }
                if (n <= 0)
                {
                    break;
                }
            }
            StringBuilder sb = new StringBuilder(j);
            sb.Append(cs, 0, j);

            // form above 0 applies successive replacements that shorten the classic form. Each
            // works on the output of the ones before, so their order matters. 499 ("CDXCIX") at
            // form 1 becomes LDXLIX, then LDVLIV. At form 4, XCIX becomes IC (CDIC), CDIC becomes
            // XDIX, the form above 2 step turns XDIX into VDIV, and form 4 turns VDIV into ID.
            if (form > 0)
            {
                sb.Replace("XLV", "VL");
                sb.Replace("XCV", "VC");
                sb.Replace("CDL", "LD");
                sb.Replace("CML", "LM");
                sb.Replace("CMVC", "LMVL");
            }
            if (form == 1)
            {
                sb.Replace("CDXC", "LDXL");
                sb.Replace("CDVC", "LDVL");
                sb.Replace("CMXC", "LMXL");
                sb.Replace("XCIX", "VCIV");
                sb.Replace("XLIX", "VLIV");
            }

            if (form > 1)
            {
                sb.Replace("XLIX", "IL");
                sb.Replace("XCIX", "IC");
                sb.Replace("CDXC", "XD");
                sb.Replace("CDVC", "XDV");
                sb.Replace("CDIC", "XDIX");
                sb.Replace("LMVL", "XMV");
                sb.Replace("CMIC", "XMIX");
                sb.Replace("CMXC", "XM");
            }
            if (form > 2)
            {
                sb.Replace("XDV", "VD");
                sb.Replace("XDIX", "VDIV");
                sb.Replace("XMV", "VM");
                sb.Replace("XMIX", "VMIV");
            }
            if (form == 4)
            {
                sb.Replace("VDIV", "ID");
                sb.Replace("VMIV", "IM");
            }
            return sb.ToString();
        }
        #endregion

        #region Index Of
        /// <summary>
        /// Returns the 0-based index of the instance-th occurrence of delimiter, or -1. Each
        /// further search starts one char after the previous match, so overlapping matches count:
        /// "aaa" with "aa" and instance 2 gives 1. An instance below 1 never counts down to 1, so
        /// the loop runs until the matches run out and returns -1.
        /// </summary>
        internal static int IndexOf(string text, string delimiter, int instance)
        {
            int idx = text.IndexOf(delimiter);
            if (instance == 1)
            {
                return idx;
            }
            while (true)
            {
                idx++;
                // No char is left to search after the last one.
                if (idx == text.Length)
                {
                    return -1;
                }
                idx = text.IndexOf(delimiter, idx);
                if (idx < 0)
                {
                    return -1;
                }
                instance--;
                if (instance == 1)
                {
                    return idx;
                }
            }
        }

        /// <summary>
        /// Mirrors IndexOf, counting from the end. Each further search ends one char before the
        /// previous match, so overlapping matches count, and -1 is returned when none is left.
        /// </summary>
        internal static int LastIndexOf(string text, string delimiter, int instance)
        {
            int idx = text.LastIndexOf(delimiter);
            if (instance == 1)
            {
                return idx;
            }
            while (true)
            {
                idx--;
                if (idx < 0)
                {
                    return -1;
                }
                idx = text.LastIndexOf(delimiter, idx);
                if (idx < 0)
                {
                    return -1;
                }
                instance--;
                if (instance == 1)
                {
                    return idx;
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The byte rule used by every B routine: chars above 127 count 2 bytes, others 1.
        /// </summary>
        private static int GetByteCount(char ch)
        {
            if (ch > 127)
            {
                return 2;
            }
            return 1;
        }
        #endregion
    }
}
