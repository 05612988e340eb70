/*
 * Formats dates by handing a .NET custom pattern (m_ProgPattern) and a CultureInfo (m_Culture) to
 * DateTime.ToString. The constructor picks the culture from the Hijri flag or the LID. It takes
 * the pattern either from the culture's long date or long time pattern or by rewriting the
 * filtered format code through Init. ProcessLang then adjusts calendars and month names on a
 * cloned culture. The factory and Derive methods build variants that share m_Params, and Format
 * applies masking, rounding and serial-date special cases before the final ToString.
 * SingleCharFormatter, which writes one numeric field as plain digits, is also defined here.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Util;
using System;
using System.Globalization;
using System.Text;

namespace Aspose.Cells.Format
{

    /// <summary>
    /// 可以根据progPattern进行AbstractDateFormatter的格式化。
    /// </summary>
    internal class SimpleDateFormatter : AbstractDateFormatter
    {

        internal const bool SupportHijri = true;

        /// <summary>
        /// Culture used by every ToString in this class. It is cloned before any calendar or
        /// month-name change, so the instance it came from is left unchanged.
        /// </summary>
        private CultureInfo m_Culture;

        /// <summary>
        /// The .NET custom date pattern passed to DateTime.ToString by Format.
        /// </summary>
        private string m_ProgPattern;

        private SimpleDateFormatter(CellsFormatterParams formatterParams)
            : base(formatterParams)
        {

        }

        /// <summary>
        /// fields is stored before Init runs, because Init takes a different path when m_Fields is
        /// 0.
        /// </summary>
        internal SimpleDateFormatter(CellsFormatterParams formatterParams, string filteredPattern, int fields)
            : base(formatterParams)
        {
            m_Fields = fields;
            ///阿拉伯历（Kingdom of Saudi Arabia – 62 Per Asharq Al-Awsat）。
            if (m_Params.IsHijrah)
            {
                // In the Hijri branch the pattern is built from the filtered code. A HijriCalendar
                // is set on a clone only when UseUserOverride is false; otherwise the created
                // culture is used as it is.
                m_Culture = CustomImplementationFactory.Instance.CreateCultureInfo(1025);
                m_ProgPattern = Init(filteredPattern);
                if (!m_Culture.UseUserOverride)
                {
                    m_Culture = (CultureInfo)m_Culture.Clone();
                    m_Culture.DateTimeFormat.Calendar = new HijriCalendar();
                }
            }
            else
            {
                short lid = m_Params.LID;
                // The two negative LIDs take the culture's own long time or long date pattern and
                // OR a fixed field mask into m_Fields, ignoring filteredPattern. LID 0 uses the
                // relInfo culture, and any other LID creates its culture from that LID.
                switch (lid)
                {
                    case -3072: // system long time
                        m_Culture = m_Params.FormatRelInfo.CultureInfo;
                        m_ProgPattern = m_Culture.DateTimeFormat.LongTimePattern;
                        m_Fields |= 480;
                        break;
                    case -2048: // system long date
                        m_Culture = m_Params.FormatRelInfo.CultureInfo;
                        m_ProgPattern = m_Culture.DateTimeFormat.LongDatePattern;
                        m_Fields |= 1567;
                        break;
                    case 0:
                        {
                            m_Culture = m_Params.FormatRelInfo.CultureInfo;
                            m_ProgPattern = Init(filteredPattern);
                            if (!m_Culture.UseUserOverride)
                            {
                                this.ProcessLang();
                            }
                            break;
                        }
                    default:
                        {
                            m_ProgPattern = Init(filteredPattern);
                            m_Culture = CustomImplementationFactory.Instance.CreateCultureInfo(m_Params.LID);
                            if (!m_Culture.UseUserOverride)
                            {
                                this.ProcessLang();
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Builds a formatter for the culture's short date pattern without parsing a format code,
        /// setting the fields directly. The month kind follows the length of MonthPattern: 'MMMM'
        /// gives MonthLong, 'MMM' gives MonthShort, and 'MM' or 'M' gives MonthDigit.
        /// </summary>
        internal static SimpleDateFormatter CreateInstance14(FormatRelInfo relInfo)
        {

            CellsFormatterParams formatterParams = new CellsFormatterParams();
            formatterParams.FormatRelInfo = relInfo;
            SimpleDateFormatter result = new SimpleDateFormatter(formatterParams);
            result.SetHasField(DateTimeFieldType.Year);
            result.SetHasField(DateTimeFieldType.Day);
            string month = relInfo.LocaleNumberFormatConstants.MonthPattern;
            if (month.Length == 4)
            {
                result.SetHasField(DateTimeFieldType.MonthLong);
            }
            else if (month.Length > 2)
            {
                result.SetHasField(DateTimeFieldType.MonthShort);
            }
            else
            {
                result.SetHasField(DateTimeFieldType.MonthDigit);
            }
            CultureInfo ci = relInfo.CultureInfo;
            result.m_Culture = ci;
            result.m_ProgPattern = ci.DateTimeFormat.ShortDatePattern;
            return result;
        }

        /// <summary>
        /// Counterpart for the culture's short time pattern. Hour, minute and second are always
        /// flagged, and AmPm only when the locale constants report one.
        /// </summary>
        internal static SimpleDateFormatter CreateInstance21(FormatRelInfo relInfo)
        {
            CellsFormatterParams formatterParams = new CellsFormatterParams();
            formatterParams.FormatRelInfo = relInfo;
            SimpleDateFormatter result = new SimpleDateFormatter(formatterParams);
            result.SetHasField(DateTimeFieldType.Hour);
            result.SetHasField(DateTimeFieldType.Minute);
            result.SetHasField(DateTimeFieldType.Second);
            if (relInfo.LocaleNumberFormatConstants.HasAmPm)
            {
                result.SetHasField(DateTimeFieldType.AmPm);
            }
            CultureInfo ci = relInfo.CultureInfo;
            result.m_Culture = ci;
            result.m_ProgPattern = ci.DateTimeFormat.ShortTimePattern;
            return result;
        }

        /// <summary>
        /// Builds a sibling that shares this formatter's params and culture object but recomputes
        /// fields and pattern from a new filtered code. ProcessLang is not run again, so calendar
        /// and month-name changes already made carry over.
        /// </summary>
        internal SimpleDateFormatter DeriveByFixedPattern(string filteredPattern, int fields)
        {
            SimpleDateFormatter sdf = new SimpleDateFormatter(m_Params);
            sdf.m_Culture = m_Culture;
            sdf.m_Fields = fields;
            sdf.m_ProgPattern = sdf.Init(filteredPattern);
            return sdf;
        }

        /// <summary>
        /// Like DeriveByFixedPattern, but keeps the current field set and uses progPattern verbatim
        /// as the .NET pattern.
        /// </summary>
        internal SimpleDateFormatter DeriveByProgPattern(string progPattern)
        {
            SimpleDateFormatter sdf = new SimpleDateFormatter(m_Params);
            sdf.m_Culture = m_Culture;
            sdf.m_Fields = m_Fields;
            sdf.m_ProgPattern = progPattern;
            return sdf;
        }

        /// <summary>
        /// Returns what the static SplitFields builds from the pattern characters, or this
        /// formatter itself when that returns null.
        /// </summary>
        internal AbstractDateFormatter SplitFields()
        {
            AbstractDateFormatter result = SplitFields(m_ProgPattern.ToCharArray(), this);
            if (result != null)
            {
                return result;
            }
            return this;
        }

        #region Hijri

        /// <summary>
        /// Each Hijri helper creates its own HijriCalendar per call and reads one component of dt
        /// from it.
        /// </summary>
        internal static int GetHijriYear(DateTime dt)
        {
            HijriCalendar hijriCalendar = new HijriCalendar();
            return hijriCalendar.GetYear(dt);
        }

        internal static int GetHijriMonth(DateTime dt)
        {
            HijriCalendar hijriCalendar = new HijriCalendar();
            return hijriCalendar.GetMonth(dt);
        }

        /// <summary>
        /// Returns the Hijri month number as invariant digits, such as "9", rather than a name;
        /// GetHijriMonthLong does the same.
        /// </summary>
        internal static string GetHijriMonthShort(DateTime dt)
        {
            HijriCalendar hijriCalendar = new HijriCalendar();
            return hijriCalendar.GetMonth(dt).ToString(CultureInfo.InvariantCulture);
        }

        internal static string GetHijriMonthLong(DateTime dt)
        {
            HijriCalendar hijriCalendar = new HijriCalendar();
            return hijriCalendar.GetMonth(dt).ToString(CultureInfo.InvariantCulture);
        }

        internal static int GetHijriDay(DateTime dt)
        {
            HijriCalendar hijriCalendar = new HijriCalendar();
            return hijriCalendar.GetDayOfMonth(dt);
        }

        internal static int GetHijriHour(DateTime dt)
        {
            HijriCalendar hijriCalendar = new HijriCalendar();
            return hijriCalendar.GetHour(dt);
        }

        internal static int GetHijriMinute(DateTime dt)
        {
            HijriCalendar hijriCalendar = new HijriCalendar();
            return hijriCalendar.GetMinute(dt);
        }

        internal static int GetHijriSecond(DateTime dt)
        {
            HijriCalendar hijriCalendar = new HijriCalendar();
            return hijriCalendar.GetSecond(dt);
        }
        #endregion Hijri

        /// <summary>
        /// Uses an arbitrary pattern with this formatter's culture, so its calendar and month-name
        /// changes still apply.
        /// </summary>
        internal string FormatByProgPattern(string singlePattern, DateTime dt)
        {
            return dt.ToString(singlePattern, m_Culture);
        }

        /// <summary>
        /// With no fields set, FixPattern rewrites the whole pattern, and the original is returned
        /// if it reports false. Otherwise ProcessPatternField walks the pattern. A negative return
        /// -(p+1) means continue at p and record p as lastTextPos, the start of raw characters
        /// still to copy. If lastTextPos stays 0 the original string is returned; otherwise the
        /// tail is appended. For example, lastTextPos 5 in an 8-character pattern copies characters
        /// 5 to 7.
        /// </summary>
        private string Init(string filteredPattern)
        {
            char[] wholePattern = filteredPattern.ToCharArray();
            StringBuilder sb = new StringBuilder(wholePattern.Length);
            if (m_Fields == 0)
            {
                if (FixPattern(wholePattern, 0, wholePattern.Length, sb))
                {
                    return sb.ToString();
                }
                return filteredPattern;
            }
            else
            {
                int pos = 0, lastTextPos = 0;
                while (pos < wholePattern.Length)
                {
                    pos = ProcessPatternField(wholePattern, pos, wholePattern.Length, lastTextPos, sb);
                    if (pos < 0)
                    {
                        pos = -pos - 1;
                        lastTextPos = pos;
                    }
                }
                if (lastTextPos == 0)
                {
                    return filteredPattern;
                }
                if (lastTextPos < wholePattern.Length)
                {
                    sb.Append(wholePattern, lastTextPos, wholePattern.Length - lastTextPos);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first match returns: negative serials give
        /// masked output, then rounding, then the 1899-12-31 case, then the LCID 1 language case
        /// above serial 64971, then serial 60, and finally the plain ToString.
        /// </summary>
        internal override FormattedInfo Format(FormatOptions options, DateTime dt, double dv, bool round, NumberPatternType npt)
        {
            if (dv < 0)
            {
                return FormattedInfo.CreateMaskedInstance(NumberPatternType.DateTime,
                    m_Params.FormattedColorOption,
                    options.CharForUndisplayable);
            }
            // Adding 500 ms rounds to the nearest second where the seconds field truncates, so
            // 10:00:59.6 becomes 10:01:00.1 and prints 10:01:00. Values past
            // MAX_ROUNDABLE_DATETIME are masked instead of rounded.
            if (round)
            {
                if (dt.CompareTo(AbstractDateFormatter.MAX_ROUNDABLE_DATETIME) > 0)
                {
                    return FormattedInfo.CreateMaskedInstance(NumberPatternType.DateTime,
                        m_Params.FormattedColorOption,
                        options.CharForUndisplayable);
                }
                dt = dt.AddMilliseconds(500);
            }
            // Applies only when the Date field is set and DBNum is below 1. The "yyyy " prefix
            // keeps a one-character rebuilt pattern from being read as a .NET standard format
            // string, and Substring(5) then removes the four year digits and the space.
            if (dt.Year == 1899 && dt.Month == 12 && dt.Day == 31 && HasField(DateTimeFieldType.Date) && m_Params.DBNum < 1)
            {
                // 使年、月、日字符不显示，以兼容部分年、月、日为0的误格式化的情况
                string out18991231 = RebuildProgPatternFor18991231(m_ProgPattern.ToCharArray(), this);
                if (out18991231 != null)
                {
                    return FormattedInfo.CreateInstance(NumberPatternType.DateTime,
                        m_Params.FormattedColorOption,
                        dt.ToString("yyyy " + out18991231, m_Culture).Substring(5));
                }
            }
            // For serials above 64971 in a culture of the same language as LCID 1, the same
            // pattern is formatted with a new CultureInfo(1033) instead of m_Culture.
            if (dv > 64971 && LangCode.IsSameLanguage(1, (short)m_Culture.LCID))
            {
                return FormattedInfo.CreateInstance(NumberPatternType.DateTime,
                        m_Params.FormattedColorOption,
                        dt.ToString(m_ProgPattern, new CultureInfo(1033)));
            }
            // 日期60对应1900/2/29
            if (dv >= 60.0 && dv < 61.0 && HasField(DateTimeFieldType.Day))
            {
                // Uses the same prefix-and-Substring(5) technique as the 1899-12-31 case. A null
                // rebuild falls through to the plain format.
                string out29 = RebuildProgPatternFor19000229(m_ProgPattern.ToCharArray(), this);
                if (out29 != null)
                {
                    return FormattedInfo.CreateInstance(NumberPatternType.DateTime,
                        m_Params.FormattedColorOption,
                        dt.ToString("yyyy " + out29, m_Culture).Substring(5));
                }
            }
            return FormattedInfo.CreateInstance(NumberPatternType.DateTime,
                    m_Params.FormattedColorOption,
                    dt.ToString(m_ProgPattern, m_Culture));
        }

        /// <summary>
        /// Adjusts the culture for the fields in use, always on a clone. A G field switches LCIDs
        /// 17 and 1041 to JapaneseCalendar, and 18 and 1042 to KoreanCalendar. LCIDs 25 and 1049
        /// get fixed Russian month lists. Other cultures with a text month plus a day take the
        /// genitive month names.
        /// </summary>
        [CXXIgnores]
        private void ProcessLang()
        {
            int lcid = m_Culture.LCID;
            switch (lcid)
            {
                case 17:
                case 1041:
                    if (HasField(DateTimeFieldType.G))
                    {

                        m_Culture = (CultureInfo)m_Culture.Clone();
                        m_Culture.DateTimeFormat.Calendar = new JapaneseCalendar();
                    }
                    break;
                case 18:
                case 1042:
                    if (HasField(DateTimeFieldType.G))
                    {
                        m_Culture = (CultureInfo)m_Culture.Clone();
                        m_Culture.DateTimeFormat.Calendar = new KoreanCalendar();
                    }
                    break;
                case 25:
                case 1049:
                    // Special process for Russian Characters
                    bool shouldClone = true;

                    if (HasField(DateTimeFieldType.MonthLong))
                    {
                        string[] month_Gen;
                        // LIDs whose low 16 bits equal 0xFC19 get the lowercase genitive forms,
                        // and other LIDs get the capitalized forms. Each list has 13 entries with
                        // the last one empty, which is the length .NET month-name arrays require.
                        if ((m_Params.LID & 0xFFFF) == 0xFC19)
                        {
                            month_Gen = new string[] { "января", "февраля", "марта", "апреля",
                                "мая", "июня", "июля", "августа", "сентября",
                                "октября", "ноября", "декабря", String.Empty };
                        }
                        else
                        {
                            month_Gen = new string[] { "Январь", "Февраль", "Март", "Апрель",
                                "Май", "Июнь", "Июль", "Август", "Сентябрь",
                                "Октябрь", "Ноябрь", "Декабрь", String.Empty };
                        }
                        m_Culture = (CultureInfo)m_Culture.Clone();
                        shouldClone = false;
                        // The nominative and genitive arrays get the same list, so a day next to
                        // the month cannot make .NET switch to a different form.
                        m_Culture.DateTimeFormat.MonthNames = month_Gen;
                        m_Culture.DateTimeFormat.MonthGenitiveNames = month_Gen;
                    }
                    if (HasField(DateTimeFieldType.MonthShort))
                    {
                        string[] mon_Gen = new string[] { "янв", "фев", "мар", "апр", "май", "июн",
                            "июл", "авг", "сен", "окт", "ноя", "дек", String.Empty };
                        // shouldClone stops the short-month step from cloning a second time after
                        // the long-month step has already cloned.
                        if (shouldClone)
                        {
                            m_Culture = (CultureInfo)m_Culture.Clone();
                        }
                        m_Culture.DateTimeFormat.AbbreviatedMonthNames = mon_Gen;
                        m_Culture.DateTimeFormat.AbbreviatedMonthGenitiveNames = mon_Gen;
                    }
                    break;
                default:
                    // When a day accompanies the text month, the nominative names are replaced by
                    // the genitive ones. This lets every pattern show the genitive forms, not only
                    // those in which .NET itself would choose them.
                    if (HasField(DateTimeFieldType.MonthText) && HasField(DateTimeFieldType.Day))
                    {
                        m_Culture = (CultureInfo)m_Culture.Clone();
                        m_Culture.DateTimeFormat.MonthNames = m_Culture.DateTimeFormat.MonthGenitiveNames;
                        m_Culture.DateTimeFormat.AbbreviatedMonthNames = m_Culture.DateTimeFormat.AbbreviatedMonthGenitiveNames;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns false when the formatter cannot follow the new context. For the system long time
        /// or long date, a changed LCID is adopted only if m_ProgPattern is still the old culture's
        /// own pattern. LID 0 always adopts the new culture and runs ProcessLang again. Other LIDs
        /// keep their culture and return true.
        /// </summary>
        public override bool OnFormatRelInfoChanged(FormatRelInfo relInfo)
        {
            switch (m_Params.LID)
            {
                case -3072:
                    if (!(m_Culture.LCID == relInfo.CultureInfo.LCID))
                    {
                        if (m_ProgPattern != m_Culture.DateTimeFormat.LongTimePattern)
                        {
                            return false;
                        }
                        m_Culture = relInfo.CultureInfo;
                        m_ProgPattern = m_Culture.DateTimeFormat.LongTimePattern;
                    }
                    break;
                case -2048:
                    if (!(m_Culture.LCID == relInfo.CultureInfo.LCID))
                    {
                        if (m_ProgPattern != m_Culture.DateTimeFormat.LongDatePattern)
                        {
                            return false;
                        }
                        m_Culture = relInfo.CultureInfo;
                        m_ProgPattern = m_Culture.DateTimeFormat.LongDatePattern;
                    }
                    break;
                case 0:
                    m_Culture = relInfo.CultureInfo;
                    if (!m_Culture.UseUserOverride)
                    {
                        this.ProcessLang();
                    }
                    break;
            }
            return true;
        }
    }

    /// <summary>
    /// Writes one date part, named by a single code character, as plain digits. When a DBNum digit
    /// formatter is set, the digits go through it. It rounds like SimpleDateFormatter before
    /// calling the base Format.
    /// </summary>
    internal class SingleCharFormatter : AbstractSpecialDateFormatter
    {

        /// <summary>
        /// Lowercase code letter, or TOKEN_B_CAP for the long B form; FormatValue switches on it.
        /// </summary>
        private readonly char m_Char;

        internal SingleCharFormatter(CellsFormatterParams formatterParams, string header, string tail, char c)
            : base(formatterParams, GetFields(c), header, tail)
        {
            m_Char = c;
        }

        internal SingleCharFormatter(CellsFormatterParams formatterParams, int fields, string header, string tail, char c)
            : base(formatterParams, fields, header, tail)
        {
            m_Char = c;
        }

        /// <summary>
        /// `| 32` folds an ASCII capital to lowercase, so 'Y' and 'y' select the same case. A
        /// pattern of three or more characters starting with b or B maps to TOKEN_B_CAP, the
        /// full-year form.
        /// </summary>
        internal SingleCharFormatter(CellsFormatterParams formatterParams, int fields, string header, string tail,
            string filteredPattern)
            : base(formatterParams, fields, header, tail)
        {
            // isDBNum
            if (filteredPattern.Length > 2 && (filteredPattern[0] | 32) == DateCodeChar.TOKEN_B)
            {
                m_Char = DateCodeChar.TOKEN_B_CAP;
            }
            else
            {
                m_Char = (char)(filteredPattern[0] | 32);
            }
        }

        /// <summary>
        /// Maps the code character to its field mask. Any other character gets 128, matching
        /// FormatValue, where any other character prints seconds.
        /// </summary>
        private static int GetFields(char c)
        {
            switch (c)
            {
                case DateCodeChar.TOKEN_B_CAP:
                case DateCodeChar.TOKEN_B:
                case DateCodeChar.TOKEN_Y:
                    return 1;
                case DateCodeChar.TOKEN_M:
                    return 14;
                case DateCodeChar.TOKEN_D:
                    return 16;
                case DateCodeChar.TOKEN_H:
                    return 32;
                default:
                    return 128;
            }
        }

        internal override FormattedInfo Format(FormatOptions options, DateTime dt, double dv, bool round, NumberPatternType npt)
        {
            if (round)
            {
                if (dt.CompareTo(AbstractDateFormatter.MAX_ROUNDABLE_DATETIME) > 0)
                {
                    return FormattedInfo.CreateMaskedInstance(NumberPatternType.DateTime,
                        m_Params.FormattedColorOption,
                        options.CharForUndisplayable);
                }
                // Uses the same rounding rule as SimpleDateFormatter.Format, but negative serials
                // are not masked here.
                dt = dt.AddMilliseconds(500);
            }
            return base.Format(options, dt, dv, round, npt);
        }

        protected override void FormatValue(FormatOptions options, DateTime dt, double dv, StringBuilder sb)
        {
            /*  y mdh  */
            /*  b B    */
            string str;
            // B adds 543 to the year, so 2024 prints 2567 and lowercase b prints 67. y prints year
            // % 100 with no padding added here, so 2005 gives 5.
            switch (m_Char)
            {
                case DateCodeChar.TOKEN_Y:
                    str = PalFormatter.IntToStr(dt.Year % 100);
                    break;
                case DateCodeChar.TOKEN_M:
                    str = PalFormatter.IntToStr(dt.Month);
                    break;
                case DateCodeChar.TOKEN_D:
                    str = PalFormatter.IntToStr(dt.Day);
                    break;
                case DateCodeChar.TOKEN_H:
                    str = PalFormatter.IntToStr(dt.Hour);
                    break;
                case DateCodeChar.TOKEN_B:
                    str = PalFormatter.IntToStr((543 + dt.Year) % 100);
                    break;
                case DateCodeChar.TOKEN_B_CAP:
                    str = PalFormatter.IntToStr(543 + dt.Year);
                    break;
                default:
                    str = PalFormatter.IntToStr(dt.Second);
                    break;
            }
            // The optional DBNum digit formatter converts the finished digit string.
            DBNumDigitFormatter digitFormatter = m_Params.DBNumDigitFormatter;
            if (digitFormatter != null)
            {
                str = digitFormatter.Transfer(str);
            }
            sb.Append(str);
        }
    }
}
