/*
 * Static text helpers for formula work: a length check, single-quote wrapping, and several
 * character tests that decide whether a name-like string could be read as a number, reference,
 * boolean or separator, plus a flagged byte encoding of formula text. IsLiteralText and
 * HasSpecialSeparatorWithOptions fall back to IsReferenceText, which asks CellRefFactory to parse
 * the characters first as a cell and then as an area, under either the legacy or the larger row
 * and column limits. EncodeFormulaBytes writes a leading flag byte that DecodeFormulaBytes,
 * ApplyFormulaFlags and FlagsMatch read back, so the bit meanings in these four methods have to
 * stay in step.
 */
using Aspose.Cells;
using System;
using System.Text;
    /// <summary>
    /// Every member is static; the protected constructor only allows the type to serve as a base
    /// class.
    /// </summary>
    internal abstract class FormulaTextHelper
    {
        protected FormulaTextHelper()
        {
        }

        /// <summary>
        /// The limit is 8192 characters: text of exactly 8192 passes only when it begins with '=',
        /// and anything longer always throws. A null formula fails on the Length access with a
        /// NullReferenceException.
        /// </summary>
        public static void ValidateFormulaLength(string formula)
        {
            if (formula.Length > 8192 || (formula.Length == 8192 && formula[0] != '='))
            {
                throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301439828));
            }
        }

        /// <summary>
        /// Wraps text in single quotes and doubles every quote inside it. Example: it's becomes
        /// 'it''s'. A trailing quote, as in a', becomes 'a''' through the early exit once the
        /// copied run reaches the end.
        /// </summary>
        public static void AppendQuotedText(string text, StringBuilder builder)
        {
            builder.Append('\'');
            int quoteIndex = text.IndexOf('\'');
            if (quoteIndex < 0)
            {
                builder.Append(text);
                builder.Append('\'');
                return;
            }
            int start = 0;
            do
            {
                // Stepping past the quote first makes the copied run include it, so the quote
                // appended next doubles it.
                quoteIndex++;
                builder.Append(text, start, quoteIndex - start);
                builder.Append('\'');
                if (quoteIndex == text.Length)
                {
                    builder.Append('\'');
                    return;
                }
                start = quoteIndex;
                quoteIndex = text.IndexOf('\'', quoteIndex);
            }
            while (quoteIndex >= 0);
            builder.Append(text, start, text.Length - start);
            builder.Append('\'');
        }

        /// <summary>
        /// Legacy row and column limits apply only to the legacy format when ExportMode is not
        /// CellFlags2.Extended.
        /// </summary>
        public static bool IsNumberLiteralWithOptions(string text, WorkbookSaveOptions options)
        {
            return FormulaTextHelper.IsLiteralText(text, options.byed, options.IsLegacyFormat, options.IsLegacyFormat && options.ExportMode != CellFlags2.Extended);
        }

        /// <summary>
        /// Returns true when the text starts with a digit or '.', or is TRUE or FALSE in any case.
        /// It is also true when the text is R, C or RC followed by a digit or by nothing, or
        /// contains a listed separator or a character above U+FF00. Two further true cases are the
        /// dot pattern tracked below and text that parses as a cell or area reference. Null or
        /// empty text returns false.
        /// </summary>
        public static bool IsLiteralText(string text, bool parseOption, bool isLegacyFormat, bool useLegacyLimits)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            char[] chars = text.ToCharArray();
            int index = 0;
            char current = chars[0];
            switch (current)
            {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    {
                        return true;
                    }
                case 'R':
                case 'r':
                    {
                        if (chars.Length == 1)
                        {
                            return true;
                        }
                        if (chars[1] >= '0' && chars[1] <= '9')
                        {
                            return true;
                        }
                        // For any other R or RC start, the scan below begins after the prefix, and
                        // this index also becomes the first dotStart.
                        index = 1;
                        if (chars[1] == 'c' || chars[1] == 'C')
                        {
                            if (chars.Length == 2)
                            {
                                return true;
                            }
                            if (chars[2] >= '0' && chars[2] <= '9')
                            {
                                return true;
                            }
                            index = 2;
                        }
                        break;
                    }
                case 'C':
                case 'c':
                    {
                        if (chars.Length == 1)
                        {
                            return true;
                        }
                        if (chars[1] >= '0' && chars[1] <= '9')
                        {
                            return true;
                        }
                        index = 1;
                        break;
                    }
                case '.':
                    {
                        return true;
                    }
                case 'T':
                case 't':
                    {
                        // OR-ing with a space lowercases an ASCII letter, so the match ignores
                        // case; only a word of exactly four characters qualifies.
                        if (chars.Length == 4 && (chars[1] | ' ') == 'r' && (chars[2] | ' ') == 'u' && (chars[3] | ' ') == 'e')
                        {
                            return true;
                        }
                        break;
                    }
                case 'F':
                case 'f':
                    {
                        if (chars.Length == 5 && (chars[1] | ' ') == 'a' && (chars[2] | ' ') == 'l' && (chars[3] | ' ') == 's' && (chars[4] | ' ') == 'e')
                        {
                            return true;
                        }
                        break;
                    }
            }
            // dotStart marks where the current dot-separated segment began, or is -1 once dot
            // checks are off. A dot that follows a digit, in a segment that began with a
            // non-digit, moves dotStart past the dot. A second such dot, or the first one after an
            // RC prefix (dotStart 2), returns true; any other dot turns the check off. Example:
            // A1.B2.C3 sets dotStart to 3 at the first dot and returns true at the second.
            int dotStart = index;
            while (index < chars.Length)
            {
                current = chars[index];
                switch (current)
                {
                    case '\t':
                    case ' ':
                    case '!':
                    case '"':
                    case '#':
                    case '$':
                    case '%':
                    case '&':
                    case '\'':
                    case '(':
                    case ')':
                    case '+':
                    case ',':
                    case '-':
                    case '/':
                    case ':':
                    case ';':
                    case '<':
                    case '=':
                    case '>':
                    case '@':
                    case '\\':
                    case '^':
                    case '`':
                    case '{':
                    case '|':
                    case '}':
                    case '~':
                    case '\u00A0':
                    case '‗':
                    case '’':
                    case '”':
                    case '\u3000':
                    case '、':
                    case '（':
                    case '）':
                        {
                            return true;
                        }
                    case '.':
                        {
                            // index-1 is never negative here, because a '.' in the first position
                            // already returned true.
                            if (dotStart > -1)
                            {
                                if (chars[index - 1] < '0' || chars[index - 1] > '9' || (chars[dotStart] >= '0' && chars[dotStart] <= '9'))
                                {
                                    dotStart = -1;
                                }
                                else
                                {
                                    if (dotStart > 1)
                                    {
                                        return true;
                                    }
                                    dotStart = index + 1;
                                }
                            }
                            break;
                        }
                    default:
                        {
                            // Any character above U+FF00, such as fullwidth punctuation or
                            // letters, returns true.
                            if (chars[index] > '\uFF00')
                            {
                                return true;
                            }
                            break;
                        }
                }
                index++;
            }
            // Reached only when none of the rules above decided the result; the characters are
            // then tried as a reference.
            return FormulaTextHelper.IsReferenceText(chars, 0, chars.Length, parseOption, isLegacyFormat, useLegacyLimits);
        }

        public static bool IsReferenceCharsWithOptions(WorkbookSaveOptions options, char[] chars, int start, int length)
        {
            return FormulaTextHelper.IsReferenceText(chars, start, length, options.byed, options.IsLegacyFormat, options.IsLegacyFormat && options.ExportMode != CellFlags2.Extended);
        }

        /// <summary>
        /// Tries the text first as a single cell with ParseCellToken, then as an area with
        /// ParseAreaToken. Either one counts as a reference when its result shares no bits with the
        /// mask. useLegacyLimits selects 65536 rows by 256 columns instead of 1048576 by 16384.
        /// </summary>
        public static bool IsReferenceText(char[] chars, int start, int length, bool parseOption, bool isLegacyFormat, bool useLegacyLimits)
        {
            long result = useLegacyLimits ? CellRefFactory.ParseCellToken(chars, 0, chars.Length, 65536, 256) : CellRefFactory.ParseCellToken(chars, 0, chars.Length, 1048576, 16384);
            if ((result & 13510798882111488L) == 0L)
            {
                return true;
            }
            result = CellRefFactory.ParseAreaToken(chars, 0, chars.Length, parseOption, isLegacyFormat, useLegacyLimits, 0, 0);
            return (result & 13510798882111488L) == 0L;
        }

        /// <summary>
        /// Accepts both the ASCII exclamation mark and the fullwidth one (U+FF01).
        /// </summary>
        public static bool IsExclamationMark(char value)
        {
            return value == '!' || value == '！';
        }

        /// <summary>
        /// Only the ASCII space counts; tabs, no-break spaces and ideographic spaces do not.
        /// </summary>
        public static bool ContainsSpace(string text)
        {
            return text.IndexOf(' ') > -1;
        }

        /// <summary>
        /// A narrower form of the IsLiteralText scan: it has no R/C, boolean, dot or reference
        /// rules and a shorter character list. It returns true when the text starts with a digit or
        /// contains a listed character or one above U+FF00, and false for null or empty text.
        /// </summary>
        public static bool NeedsSpaceQuoting(string text, WorkbookSaveOptions options)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            char[] chars = text.ToCharArray();
            char current = chars[0];
            switch (current)
            {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    {
                        return true;
                    }
                default:
                    {
                        for (int index = 0; index < chars.Length; index++)
                        {
                            current = chars[index];
                            switch (current)
                            {
                                case ' ':
                                case '!':
                                case '"':
                                case '#':
                                case '$':
                                case '%':
                                case '&':
                                case '\'':
                                case '(':
                                case ')':
                                case '+':
                                case ',':
                                case '-':
                                case '/':
                                case ':':
                                case ';':
                                case '<':
                                case '=':
                                case '>':
                                case '@':
                                case '\\':
                                case '^':
                                case '`':
                                case '{':
                                case '|':
                                case '}':
                                case '~':
                                case '\u00A0':
                                case '’':
                                case '”':
                                case '\u3000':
                                case '、':
                                    {
                                        return true;
                                    }
                                default:
                                    {
                                        if (chars[index] > '\uFF00')
                                        {
                                            return true;
                                        }
                                        break;
                                    }
                            }
                        }
                        return false;
                    }
            }
        }

        public static bool HasSpecialSeparator(string text)
        {
            char[] chars = text.ToCharArray();
            return FormulaTextHelper.HasSpecialSeparatorChars(chars, 0, chars.Length);
        }

        /// <summary>
        /// end is an exclusive index, not a length. The method returns true on the first space,
        /// quote, bracket, plus, minus or exclamation mark in the range, or on one of the listed
        /// wide punctuation or blank characters.
        /// </summary>
        public static bool HasSpecialSeparatorChars(char[] chars, int start, int end)
        {
            for (int index = start; index < end; index++)
            {
                switch (chars[index])
                {
                    case ' ':
                    case '!':
                    case '"':
                    case '\'':
                    case '+':
                    case '-':
                    case '[':
                    case ']':
                    case '\u00A0':
                    case '’':
                    case '”':
                    case '\u3000':
                    case '、':
                        {
                            return true;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            return false;
        }

        /// <summary>
        /// Also returns true when the text parses as a cell or area reference under the limits
        /// taken from options.
        /// </summary>
        public static bool HasSpecialSeparatorWithOptions(string text, WorkbookSaveOptions options)
        {
            char[] chars = text.ToCharArray();
            return FormulaTextHelper.HasSpecialSeparatorChars(chars, 0, chars.Length) || FormulaTextHelper.IsReferenceCharsWithOptions(options, chars, 0, chars.Length);
        }

        /// <summary>
        /// Returns true as soon as a listed punctuation character appears, or when the first
        /// character is a digit. Other characters are only counted if they are digits. Text that
        /// gets through the loop is empty, which yields true (zero digits equal zero length), or
        /// starts with a non-digit, which yields false.
        /// </summary>
        public static bool IsPlainNumericText(string text)
        {
            int digitCount = 0;
            for (int index = 0; index < text.Length; index++)
            {
                switch (text[index])
                {
                    case ' ':
                    case '!':
                    case '#':
                    case '$':
                    case '%':
                    case '&':
                    case '\'':
                    case '(':
                    case ')':
                    case '+':
                    case ',':
                    case '-':
                    case '/':
                    case ':':
                    case '<':
                    case '=':
                    case '>':
                    case '@':
                    case '\\':
                    case '{':
                    case '|':
                    case '}':
                    case '~':
                    case '（':
                    case '）':
                        {
                            return true;
                        }
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        {
                            if (index == 0)
                            {
                                return true;
                            }
                            digitCount++;
                            break;
                        }
                   }
            }
            return digitCount == text.Length;
        }

        /// <summary>
        /// Replaces every occurrence of one StringTable string with another and returns the new
        /// string; the input string is unchanged.
        /// </summary>
        public static string NormalizeSeparators(string text)
        {
            return text.Replace(StringTable.xjd(-301356183), StringTable.xjd(-301360243));
        }

        /// <summary>
        /// The result is one flag byte followed by the text bytes. If StringCodec.acha's output
        /// length differs from the character count, UTF-16LE bytes are used instead and bit 1 is
        /// set. Bits 2, 4 and 8 copy the three arguments, and bit 16 records a '[' in the text.
        /// Example: flag2 and flag8 true with a '[' in the text gives a flag byte of 26, plus 1 if
        /// the Unicode fallback was taken.
        /// </summary>
        public static byte[] EncodeFormulaBytes(string text, bool flag2, bool flag4, bool flag8)
        {
            byte[] encoded = StringCodec.acha(text);
            byte flags = 0;
            if (encoded.Length != text.Length)
            {
                encoded = Encoding.Unicode.GetBytes(text);
                flags |= 1;
            }
            if (flag2)
            {
                flags |= 2;
            }
            if (flag4)
            {
                flags |= 4;
            }
            if (flag8)
            {
                flags |= 8;
            }
            if (text.IndexOf('[') > -1)
            {
                flags |= 16;
            }
            byte[] result = new byte[encoded.Length + 1];
            Array.Copy(encoded, 0, result, 1, encoded.Length);
            result[0] = flags;
            return result;
        }

        /// <summary>
        /// Bit 1 of the flag byte selects UTF-16LE or StringCodec.acgy for the remaining bytes. Any
        /// failure, including an empty array, is rethrown as a formula CellsException.
        /// </summary>
        public static string DecodeFormulaBytes(byte[] data)
        {
            try
            {
                return (data[0] & 1) != 0 ? Encoding.Unicode.GetString(data, 1, data.Length - 1) : StringCodec.acgy(data, 1, data.Length - 1);
            }
            catch
            {
                throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301462688));
            }
        }

        /// <summary>
        /// When bits 4 and 8 already match the parser's byel and byem, the same parser is returned,
        /// so bit 2 is applied only to a rebuilt parser. A rebuilt parser takes byef and the legacy
        /// or Xlsx format from the old one, and uses CellFlags2.Standard when bit 8 is set. It
        /// receives the old parser through adsm before byec and IsFunctionCall are set.
        /// </summary>
        public static FormulaParser3 ApplyFormulaFlags(byte[] data, FormulaParser3 parser)
        {
            bool flag4 = (data[0] & 4) != 0;
            bool flag8 = (data[0] & 8) != 0;
            if (parser.byel == flag4 && flag8 == parser.byem)
            {
                return parser;
            }
            FormulaParser3 result = new FormulaParser3(parser.byef, flag8 ? CellFlags2.Standard : CellFlags2.None, flag4, parser.IsLegacyFormat ? FileFormatType.Excel97To2003 : FileFormatType.Xlsx);
            result.adsm((EvalContext2)parser);
            result.byec = (data[0] & 2) != 0;
            result.IsFunctionCall = parser.IsFunctionCall;
            return result;
        }

        /// <summary>
        /// byel must match bit 4 and byec must match bit 2. byem is compared with bit 8 only when
        /// bit 16 is set, that is, only when the encoded text contained '['.
        /// </summary>
        public static bool FlagsMatch(byte[] data, WorkbookSaveOptions options)
        {
            return options.byel == ((data[0] & 4) != 0) && options.byec == ((data[0] & 2) != 0) && (((data[0] & 16) == 0 || ((data[0] & 8) != 0) == options.byem));
        }
    }
