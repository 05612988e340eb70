/*
 * Maps currency codes to symbol text, parses input as a number or else a date through the parsers
 * held by a FormatRelInfo, and forwards formatting calls to that same object. The largest method
 * rewrites a custom format string between the locale's decimal, group and date separators and the
 * invariant '.', ',' and '/'. A regional pattern map chosen by LID also rewrites date tokens, and
 * GetGeneralSequence and GetAmPmSequence let it step over "General" and am/pm runs whole. The
 * remaining helpers write zero-padded date fields into a StringBuilder and test whether a format
 * is a text format.
 */
using Aspose.Cells.Format;
using Aspose.Cells.Internal.Porting;
using System;
using System.Globalization;
using System.Text;


namespace Aspose.Cells
{
    /// <summary>
    /// Provides help methods to handle number and datetime formats.
    /// </summary>
    internal class FormattingHelper
    {
        /// <summary>
        /// A null code and any code not listed both give "$". Matching is case-sensitive, so "usd"
        /// gives "$" rather than "[$US$]".
        /// </summary>
        internal static string GetCurrency(string code)
        {
            if (code == null)
            {
                return "$";
            }

            // Some results come back wrapped in [$...] while others are bare symbols, and "XOF"
            // puts a narrow no-break space (U+202F) between F and CFA, so the returned text has no
            // fixed shape and is not always plain ASCII.
            switch (code)
            {
                case "CNY":
                    return "￥";
                case "GBP":
                    return "[$£]";
                case "EUR":
                    return "€";
                case "USD":
                    return "[$US$]";
                case "AUD":
                    return "AU$";
                case "BRL":
                    return "[$R$]";
                case "CAD":
                    return "CA$";
                case "HKD":
                    return "HK$";
                case "ILS":
                    return "₪";
                case "INR":
                    return "₹";
                case "JPY":
                    return "JP￥";
                case "KRW":
                    return "₩";
                case "MXN":
                    return "[$MX$]";
                case "NZD":
                    return "NZ$";
                case "PTE":
                    return "Esc.";
                case "THB":
                    return "฿";
                case "TWD":
                    return "[$NT$]";
                case "VND":
                    return "₫";
                case "XAF":
                    return "FCFA";
                case "XCD":
                    return "EC$";
                case "XOF":
                    return "F\u202fCFA";
                case "XPF":
                    return "CFPF";
                case "XXX":
                    return "¤";
                default:
                    return "$";
            }
        }

        /// <summary>
        /// Converts DateTime object to UTC time by using the specified DateTime object's time and
        /// format it as yyyy-MM-dd\'THH:mm:ss\'Z\'.
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        internal static string ToUTCString(DateTime time)
        {
            // The backslashes make T and Z literal characters. ToUniversalTime leaves a Utc-kind
            // value unchanged and treats the Local and Unspecified kinds as local time. The
            // invariant culture keeps the digits and separators independent of the current thread
            // culture.
            return time.ToUniversalTime().ToString(@"yyyy-MM-dd\THH:mm:ss\Z", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the number parsed info or date parsed info object.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        public static ParsedInfo Parse(string value, FormatRelInfo relInfo)
        {
            // The number parser gets the first try, so any text it accepts is never offered to the
            // date parser. Each parser's GetParsedInfo is read right after that parser's own
            // ParseObject call, so the two calls are kept together.
            CellsNumberParser numParser = relInfo.NumberParser;
            var result = numParser.ParseObject(value);
            if (result != null)
            {
                return numParser.GetParsedInfo();
            }
            else
            {
                CellsDateParser dateParser = relInfo.DateParser;
                result = dateParser.ParseObject(value);
                if (result != null)
                {
                    ParsedDateTimeInfo dtInfo = dateParser.GetParsedInfo();
                    // A date that parses but fails IsValidExcelDate for the workbook's date
                    // system, chosen by Date1904, yields null, the same as text that neither
                    // parser accepts.
                    if (dtInfo.IsValidExcelDate(relInfo.Date1904))
                    {
                        return dtInfo;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Formats object value by the specified format string.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="format"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        public static Aspose.Cells.Format.FormattedInfo Format(object value, string format, FormatRelInfo relInfo)
        {
            // Both Format overloads only delegate to relInfo, so the culture, date system and
            // parsers it carries decide the result.
            return relInfo.Format(format, value, false);
        }

        /// <summary>
        /// Formats object value by the specified built-in format string. If the builtinFormat parameter
        /// is invalid, simply outputs the value ignoring the format.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        public static FormattedInfo Format(object value, int builtInFormat, FormatRelInfo relInfo)
        {
            return relInfo.Format(builtInFormat, value);
        }

        /// <summary>
        /// Rewrites a custom format string between the workbook locale and the invariant form. With
        /// cultureToInvariant true, the locale's decimal, group and date separators become '.', ','
        /// and '/'; with false, the reverse happens. The string is scanned once, section by
        /// section, split at ';', and a decimal separator keeps its conversion only in a section
        /// that stays a plain number format.
        /// </summary>
        public static string ConvertCultureCustom(string str, FormatRelInfo relInfo, bool cultureToInvariant)
        {
            LocaleNumberFormatConstants LFCs = relInfo.LocaleNumberFormatConstants;
            // needCalNumConvert is false when the locale already uses the standard separators;
            // then only the regional map, if any, has work to do.
            bool needCalNumConvert = !LFCs.IsStandardSeparators;
            short lid = relInfo.LID;
            AbstractRegionalPatternMap regMap = null;
            // Several LIDs share one map class. Any LID not listed leaves regMap null, and then
            // date tokens are not rewritten.
            switch (lid)
            {
                case 6:
                case 1030:
                    regMap = new RegionalPatternMapDa();
                    break;
                case 7:
                case 1031:
                case 2055:
                case 3079:
                case 4103:
                case 5127:
                    regMap = new RegionalPatternMapDe();
                    break;

                case 4:
                case 17:
                case 1028:
                case 1041:
                case 2052:
                case 3076:
                case 4100:
                case 5124:
                case 31748:
                    regMap = new RegionalPatternMapEa();
                    break;

                case 10:
                case 3082:
                    regMap = new RegionalPatternMapEs();
                    break;

                case 12:
                case 1036:
                case 2060:
                case 4108:
                    regMap = new RegionalPatternMapFr();
                    break;

                case 14:
                case 1038:
                    regMap = new RegionalPatternMapHu();
                    break;

                case 16:
                case 1040:
                case 2064:
                    regMap = new RegionalPatternMapIt();
                    break;

                case 25:
                case 35:
                case 1049:
                case 1059:
                case 1092:
                    regMap = new RegionalPatternMapRu();
                    break;

                default:
                    break;
            }

            // With standard separators and no regional map nothing can change, so the original
            // instance is returned without copying.
            if (!needCalNumConvert && regMap == null)
            {
                return str;
            }

            char fromSeparator, toSeparator,
                fromGroupSep, toGroupSep,
                fromDate, toDate;
            if (cultureToInvariant)
            {
                fromSeparator = LFCs.NumberDecimalSeparator;
                fromGroupSep = LFCs.NumberGroupSeparator;
                fromDate = LFCs.YmdSeparator;
                toSeparator = '.';
                toGroupSep = ',';
                toDate = '/';
            }
            else
            {
                fromSeparator = '.';
                fromGroupSep = ',';
                fromDate = '/';
                toSeparator = LFCs.NumberDecimalSeparator;
                toGroupSep = LFCs.NumberGroupSeparator;
                toDate = LFCs.YmdSeparator;
            }

            // Single-character swaps are written in place in cs, while replacements of a different
            // length go through sb. sb holds the output for everything before startIndex, and
            // cs[startIndex..] is the part not yet copied, so an output position p maps to
            // cs[startIndex + p - sb.Length] while p >= sb.Length. The capacity of twice the input
            // length leaves room for replacements longer than their tokens.
            char[] cs = str.ToCharArray();
            var sb = new StringBuilder(cs.Length << 1);

            var tokenInfo = new FormatPatternTokenInfo();
            // These flags are per-section state. isDateTime turns on date-separator conversion,
            // and noDecimalPointFormat turns true at the first digit placeholder, allowing a
            // decimal separator to be converted. isAllZero turns true for a date/time section or a
            // second decimal separator; after that, placeholders are ignored and any converted
            // separator is put back. decimalPointIndex is the output position of the converted
            // separator, or -1.
            bool isDateTime = false;
            bool noDecimalPointFormat = false;
            bool isAllZero = false;
            int decimalPointIndex = -1;

            int i = 0;
            int startIndex = 0;
            int index;

            bool changed = false;

            while (i < cs.Length)
            {
                char c = cs[i];
                if (needCalNumConvert)
                {
                    switch (c)
                    {
                        case ';':
                            // At a section end, a separator converted in a section that is still a
                            // plain number keeps its conversion. One converted in a section later
                            // marked isAllZero is restored to fromSeparator, in sb or in cs
                            // depending on which side of the sb/cs split it lies.
                            if (noDecimalPointFormat)
                            {
                                noDecimalPointFormat = false;
                            }
                            else if (decimalPointIndex > -1)
                            {
                                if (decimalPointIndex < sb.Length)
                                {
                                    sb[decimalPointIndex] = fromSeparator;
                                }
                                else
                                {
                                    cs[startIndex + decimalPointIndex - sb.Length] = fromSeparator;
                                }
                            }
                            isDateTime = false;
                            isAllZero = false;
                            decimalPointIndex = -1;
                            i++;
                            continue;
                        case '#':
                        case '0':
                            // Only the first digit placeholder of a section does any work; later
                            // ones are skipped cheaply.
                            if (isAllZero | noDecimalPointFormat)
                            {
                                i++;
                                continue;
                            }
                            noDecimalPointFormat = true;
                            // When the character just before the first placeholder is
                            // fromSeparator, it is taken as the decimal point and converted. If
                            // startIndex equals i, that character was already copied into sb as
                            // its last character, so it is replaced there instead.
                            if (i != 0 && fromSeparator != toSeparator && cs[i - 1] == fromSeparator)
                            {
                                if (startIndex < i)
                                {
                                    decimalPointIndex = sb.Length + i - startIndex - 1;
                                    cs[i - 1] = toSeparator;
                                }
                                else
                                {
                                    decimalPointIndex = sb.Length - 1;
                                    sb[decimalPointIndex] = toSeparator;
                                }
                                changed = true;
                            }
                            i++;
                            continue;
                        case 'D':
                        case 'H':
                        case 'M':
                        case 'S':
                        case 'Y':
                        case 'd':
                        case 'h':
                        case 'm':
                        case 's':
                        case 'y':
                            // The regional map rewrites the token starting at i and returns the
                            // next position. A negative result -n-1 means it flushed
                            // cs[startIndex..] plus its replacement into sb; scanning resumes at
                            // n, which also becomes the new startIndex. A TokenType other than '0'
                            // marks the section as date/time.
                            if (regMap != null)
                            {
                                tokenInfo.PrepareNextToken();
                                if (cultureToInvariant)
                                {
                                    i = regMap.ToInvariantPattern(cs, i, cs.Length,
                                        startIndex, sb, tokenInfo);
                                }
                                else
                                {
                                    i = regMap.ToRegionalPattern(cs, i, cs.Length,
                                        startIndex, sb, tokenInfo);
                                }
                                if (i < 0)
                                {
                                    startIndex = i = -i - 1;
                                }
                                if (tokenInfo.TokenType != '0')
                                {
                                    isDateTime = true;
                                    noDecimalPointFormat = false;
                                    isAllZero = true;
                                }
                            }
                            else
                            {
                                // Without a regional map the letter is kept as is, and only the
                                // section state changes, one character at a time.
                                isDateTime = true;
                                noDecimalPointFormat = false;
                                isAllZero = true;
                                i++;
                            }
                            continue;
                        case 'G':
                        case 'g':
                            // A whole "General" run is skipped so its letters never reach the
                            // date-letter handling. Otherwise 'G' and 'g' are handled like a date
                            // letter.
                            int glength = FormattingHelper.GetGeneralSequence(cs, i, cs.Length, lid);
                            if (glength > 0)
                            {
                                i += glength;
                                continue;
                            }
                            if (regMap != null)
                            {
                                tokenInfo.PrepareNextToken();
                                if (cultureToInvariant)
                                {
                                    i = regMap.ToInvariantPattern(cs, i, cs.Length,
                                        startIndex, sb, tokenInfo);
                                }
                                else
                                {
                                    i = regMap.ToRegionalPattern(cs, i, cs.Length,
                                        startIndex, sb, tokenInfo);
                                }
                                if (i < 0)
                                {
                                    startIndex = i = -i - 1;
                                }
                                if (tokenInfo.TokenType != '0')
                                {
                                    isDateTime = true;
                                    noDecimalPointFormat = false;
                                    isAllZero = true;
                                }
                            }
                            else
                            {
                                isDateTime = true;
                                noDecimalPointFormat = false;
                                isAllZero = true;
                                i++;
                            }
                            continue;
                        case 'A':
                        case 'a':
                            // Skipping the entire am/pm run keeps its 'm' from being handled as a
                            // separate date letter. An 'a' that does not start an am/pm run falls
                            // out of the switch like any unmatched character.
                            int alength = FormattingHelper.GetAmPmSequence(cs, i, cs.Length);
                            if (alength < 1)
                            {
                                break;
                            }
                            i += alength;
                            isDateTime = true;
                            noDecimalPointFormat = false;
                            isAllZero = true;
                            continue;
                        default:
                            if (isDateTime)
                            {
                                // Inside a date/time section only the date separator is converted,
                                // for example YmdSeparator to '/' when going to invariant.
                                if (c == fromDate)
                                {
                                    if (fromDate != toDate)
                                    {
                                        cs[i] = toDate;
                                        changed = true;
                                    }
                                    i++;
                                    continue;
                                }
                            }
                            else if (noDecimalPointFormat)
                            {
                                // Going to invariant, the regional map may accept further
                                // characters as a decimal separator besides fromSeparator.
                                if (c == fromSeparator || (regMap != null && cultureToInvariant &&
                                    regMap.IsDecimalSeparator(c)))
                                {
                                    // A second decimal separator means the section is not a simple
                                    // number. It is left as is, and the first conversion is undone
                                    // at ';' or at the end.
                                    if (decimalPointIndex > -1)
                                    {
                                        isAllZero = true;
                                        noDecimalPointFormat = false;
                                        i++;
                                        continue;
                                    }
                                    if (fromSeparator == toSeparator)
                                    {
                                        i++;
                                        continue;
                                    }
                                    if (startIndex <= i)
                                    {
                                        // For example, take culture direction with decimal ',',
                                        // group '.' and no regional map. In "#,##0.00", the '#' at
                                        // 0 sets noDecimalPointFormat and the ',' at 1 becomes
                                        // '.'. The '.' at 5 becomes ',' with decimalPointIndex 5,
                                        // so the result is "#.##0,00".
                                        decimalPointIndex = sb.Length + i - startIndex;
                                        cs[i] = toSeparator;
                                    }
                                    else
                                    {
                                        decimalPointIndex = sb.Length - 1;
                                        sb[decimalPointIndex] = toSeparator;
                                    }
                                    changed = true;
                                    i++;
                                    continue;
                                }
                                // The regional map may consume a group separator run. A negative
                                // result uses the same -n-1 flush convention, and a result past i
                                // means the run was rewritten and scanning jumps there.
                                if (regMap != null && cultureToInvariant)
                                {
                                    index = regMap.ToInvariantGroupSeparator(cs, i, cs.Length,
                                        startIndex, sb, tokenInfo);
                                    if (index < 0)
                                    {
                                        startIndex = i = -index - 1;
                                        continue;
                                    }
                                    if (index > i)
                                    {
                                        changed = true;
                                        i = index;
                                        continue;
                                    }
                                }
                                if (c == fromGroupSep)
                                {
                                    if (fromGroupSep != toGroupSep)
                                    {
                                        cs[i] = toGroupSep;
                                        changed = true;
                                    }
                                    i++;
                                    continue;
                                }
                            }
                            break;
                    }

                    // With no regional map, characters no case consumed go to
                    // KeepCommonPatternField. It returns the next position using the same negative
                    // flush convention.
                    if (regMap == null)
                    {
                        i = AbstractCellsFormatter.KeepCommonPatternField(cs, i, cs.Length,
                            startIndex, sb);
                        if (i < 0)
                        {
                            startIndex = i = -i - 1;
                        }
                        continue;
                    }
                }
                else
                {
                    switch (c)
                    {
                        case 'G':
                        case 'g':
                            int glength = FormattingHelper.GetGeneralSequence(cs, i, cs.Length, lid);
                            if (glength > 0)
                            {
                                i += glength;
                                continue;
                            }
                            break;
                        case 'A':
                        case 'a':
                            int alength = FormattingHelper.GetAmPmSequence(cs, i, cs.Length);
                            if (alength < 1)
                            {
                                break;
                            }
                            i += alength;
                            continue;
                    }
                }

                // This point is reached only with a non-null regMap. With needCalNumConvert true a
                // null map already continued above, and with it false the early return ruled out a
                // null map.
                tokenInfo.PrepareNextToken();
                if (cultureToInvariant)
                {
                    i = regMap.ToInvariantPattern(cs, i, cs.Length, startIndex, sb, tokenInfo);
                }
                else
                {
                    i = regMap.ToRegionalPattern(cs, i, cs.Length, startIndex, sb, tokenInfo);
                }
                if (i < 0)
                {
                    startIndex = i = -i - 1;
                }
                // In separator mode, a token the map reports as date/time switches the section
                // over, just as the date-letter case does.
                if (needCalNumConvert && tokenInfo.IsDateTime)
                {
                    isDateTime = true;
                    noDecimalPointFormat = false;
                    isAllZero = true;
                }
            }

            // startIndex > 0 means some output went to sb, so the remaining tail is appended and
            // sb becomes the result. A pending separator of a section marked isAllZero is restored
            // at its sb position.
            if (startIndex > 0)
            {
                if (startIndex < cs.Length)
                {
                    sb.Append(cs, startIndex, cs.Length - startIndex);
                }
                if (isAllZero && decimalPointIndex > -1)
                {
                    sb[decimalPointIndex] = fromSeparator;
                }

                return sb.ToString();
            }

            // Otherwise every edit was made in place in cs, and the same restore is applied there.
            if (isAllZero && decimalPointIndex > -1)
            {
                cs[startIndex + decimalPointIndex - sb.Length] = fromSeparator;
            }
            // When nothing was changed, the original string instance is returned.
            if (changed)
            {
                return new string(cs);
            }

            return str;
        }

        /// <summary>
        /// Gets the length of the "General", "G/通用格式" format pattern sequence which
        /// begins at the specified position. If there is no such sequence or the
        /// <paramref name="lid">LID</paramref> is invalid, returns -1.
        /// </summary>
        /// <param name="cs"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="lid"></param>
        /// <returns></returns>
        internal static int GetGeneralSequence(char[] cs, int start, int end, short lid)
        {
            // cs[start] is not checked here; the caller has already seen 'G' or 'g'. OR-ing with
            // 0x20 folds ASCII capitals to lower case, so "GENERAL" and "general" both give 7.
            if (start + 6 < cs.Length && (cs[start + 1] | 0x20) == 'e' &&
                (cs[start + 2] | 0x20) == 'n' && (cs[start + 3] | 0x20) == 'e' &&
                (cs[start + 4] | 0x20) == 'r' && (cs[start + 5] | 0x20) == 'a' &&
                (cs[start + 6] | 0x20) == 'l')
            {
                return 7;
            }
            // The second form gives 6 for 'G', '/' and four fixed characters, but only when the
            // LID is the same language as 2052.
            if (LangCode.IsSameLanguage(2052, lid) && (start + 5 < cs.Length)
                && cs[start + 1] == '/' && cs[start + 2] == '\u901a' && cs[start + 3] == '\u7528'
                && cs[start + 4] == '\u683c' && cs[start + 5] == '\u5f0f')
            {
                return 6;
            }
            return -1;
        }

        /// <summary>
        /// Gets the length of the "am/pm" format pattern sequence which begins at
        /// the specified position. If there is no such sequence, returns <c>-1</c>.
        /// </summary>
        /// <param name="cs"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        internal static int GetAmPmSequence(char[] cs, int start, int end)
        {
            // As in GetGeneralSequence, the first character is the caller's. With at least five
            // characters available, "AM/PM" in any letter case gives 5 and "A/P" gives 3; with
            // fewer, only the three-character "a/p" form can match.
            if (start + 4 < cs.Length)
            {
                if (cs[start + 2] == '/')
                {
                    if ((cs[start + 1] | 0x20) == 'm' && (cs[start + 3] | 0x20) == 'p'
                        && (cs[start + 4] | 0x20) == 'm')
                    {
                        return 5;
                    }
                }
                else
                {
                    if (cs[start + 1] == '/' && (cs[start + 2] | 0x20) == 'p')
                    {
                        return 3;
                    }
                }
            }
            else
            {
                if (start + 2 < cs.Length && cs[start + 1] == '/' && (cs[start + 2] | 0x20) == 'p')
                {
                    return 3;
                }
            }
            return -1;
        }

        internal static bool IsStandardSeparators(WorkbookSettings settings)
        {
            // This is the same test ConvertCultureCustom uses to decide whether separators need
            // converting, read through the settings' FormatRelInfo.
            return settings.FormatRelInfo.LocaleNumberFormatConstants.IsStandardSeparators;
        }

        /// <summary>
        /// Formats the int value into the specified format with leading 0s.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="count"></param>
        /// <param name="sb"></param>
        public static void ToFixedWidth(int value, int count, StringBuilder sb)
        {
            // Zeros go after a minus sign: startIndex is moved past the '-', and the digit count
            // excludes it. For example, value 7 with count 2 gives "07", and -5 with count 3 gives
            // "-005".
            int startIndex = sb.Length;
            sb.Append(PalFormatter.IntToStr(value));
            if (value < 0)
            {
                startIndex++;
            }

            // count becomes the number of zeros still needed. A value already as wide as count or
            // wider is left untouched, so 12345 with count 4 stays "12345".
            count -= sb.Length - startIndex;
            switch (count)
            {
                case 0:
                    break;
                case 1:
                    sb.Insert(startIndex, '0');
                    break;
                case 2:
                    sb.Insert(startIndex, "00");
                    break;
                case 3:
                    sb.Insert(startIndex, "000");
                    break;
                case 4:
                    sb.Insert(startIndex, "0000");
                    break;
                case 5:
                    sb.Insert(startIndex, "00000");
                    break;
                case 6:
                    sb.Insert(startIndex, "000000");
                    break;
                case 7:
                    sb.Insert(startIndex, "0000000");
                    break;
                case 8:
                    sb.Insert(startIndex, "00000000");
                    break;
                case 9:
                    sb.Insert(startIndex, "000000000");
                    break;
                case 10:
                    sb.Insert(startIndex, "0000000000");
                    break;
                // For more than ten zeros, the digits are cut off, the zeros are appended one by
                // one, and the digits are appended again.
                default:
                    if (count < 0)
                    {
                        break;
                    }
                    String s = sb.ToString(startIndex, sb.Length - startIndex);
                    sb.Length = startIndex;
                    for (; count > 0; count--)
                    {
                        sb.Append('0');
                    }
                    sb.Append(s);
                    break;
            }
        }

        /// <summary>
        /// Converts DateTime object to string like this: [Year]-[Month]-[D]T[H]:[M]:[S]Z
        /// And append the result to an existing StringBuilder.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="sb"></param>
        public static void DateTimeToTZSeparator(DateTime dt, StringBuilder sb)
        {
            // The fields are written as they are in dt with no conversion to UTC, and the trailing
            // 'Z' is literal text. Each field is zero-padded by ToFixedWidth, so year 5 is written
            // as "0005".
            ToFixedWidth(dt.Year, 4, sb);
            sb.Append('-');
            ToFixedWidth(dt.Month, 2, sb);
            sb.Append('-');
            ToFixedWidth(dt.Day, 2, sb);
            sb.Append('T');
            ToFixedWidth(dt.Hour, 2, sb);
            sb.Append(':');
            ToFixedWidth(dt.Minute, 2, sb);
            sb.Append(':');
            ToFixedWidth(dt.Second, 2, sb);
            sb.Append('Z');
        }

        /// <summary>
        /// Converts DateTime object to string like this: [Year][Month][D][H][M][S]Z
        /// And append the result to an existing StringBuilder.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="sb"></param>
        public static void DateTimeToZTailed(DateTime dt, StringBuilder sb)
        {
            // The fields and padding match DateTimeToTZSeparator but with no separators, giving 14
            // digits for a four-digit year followed by 'Z'.
            ToFixedWidth(dt.Year, 4, sb);
            ToFixedWidth(dt.Month, 2, sb);
            ToFixedWidth(dt.Day, 2, sb);
            ToFixedWidth(dt.Hour, 2, sb);
            ToFixedWidth(dt.Minute, 2, sb);
            ToFixedWidth(dt.Second, 2, sb);
            sb.Append('Z');
        }

        /// <summary>
        /// Checks whether the specified number format string is a Text number format.
        /// </summary>
        /// <param name="custom"></param>
        /// <returns></returns>
        public static bool IsTextFormat(string custom)
        {
            // IndexOf is a quick reject: with no '@' anywhere there is no text placeholder.
            int start = custom.IndexOf('@');
            if (start < 0)
            {
                return false;
            }
            // An '@' at position 0 always starts a pattern field, so it counts without scanning.
            if (start == 0)
            {
                return true;
            }

            char[] cs = custom.ToCharArray();
            start = 0;
            while (true)
            {
                // ToNextPatternField returns the start of each following field. Only an '@' found
                // at such a start counts, so an '@' lying inside another field does not make this
                // a text format. The loop ends once a position at or past the end comes back.
                start = AbstractCellsFormatter.ToNextPatternField(cs, start, cs.Length);
                if (start >= cs.Length)
                {
                    break;
                }
                if (cs[start] == '@')
                {
                    return true;
                }
            }
            return false;
        }
    }
}
