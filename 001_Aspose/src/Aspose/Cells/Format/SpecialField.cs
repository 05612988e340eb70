/*
 * Writes one numeric date or time part, in Gregorian or Hijri values, and in DBNum digits when
 * DBNum is on. The three constructors differ only in where params and fields come from. Each
 * builds a DBNumGeneral unless DBNum is off or the field is a full-digit year; that year is
 * instead converted digit by digit through DBNumDigitFormatter. For Gregorian 1899, year becomes
 * 1900, December becomes month 1 and day 31 becomes 0, so 1899-12-31 reads as 1900, 1, 0.
 */
using Aspose.Cells.Internal.Porting;
using System.Text;

namespace Aspose.Cells.Format
{

    /// <summary>
    /// For year, month, day, hour, minute and second
    /// </summary>
    internal class SpecialField : AbstractSpecialDateFormatter
    {
        private readonly DateTimeFieldType m_Field;

        /// <summary>
        /// When true, values below 10 get a leading zero; for Year it means the full year instead.
        /// </summary>
        private readonly bool m_FullDigits;

        /// <summary>
        /// Null for full-digit years and when DBNum is off. FormatValue uses it only with DBNum on
        /// and outside the full-year path, which returns early.
        /// </summary>
        private readonly DBNumGeneral m_DBNumGeneral;

        internal SpecialField(AbstractDateFormatter src, string header, string tail, DateTimeFieldType field, bool fullDigits)
            : base(src, header, tail)
        {
            m_Field = field;
            m_FullDigits = fullDigits;
            if (src.FormatterParams.DBNum > 0 && (field != DateTimeFieldType.Year || !fullDigits))
            {
                m_DBNumGeneral = new DBNumGeneral(src.FormatterParams);
            }
            else
            {
                m_DBNumGeneral = null;
            }
        }

        internal SpecialField(AbstractDateFormatter src, CellsFormatterParams formatterParams,
            string header, string tail,
            DateTimeFieldType field, bool fullDigits)
            : base(src, formatterParams, header, tail)
        {
            m_Field = field;
            m_FullDigits = fullDigits;
            if (formatterParams.DBNum > 0 && (field != DateTimeFieldType.Year || !fullDigits))
            {
                m_DBNumGeneral = new DBNumGeneral(formatterParams);
            }
            else
            {
                m_DBNumGeneral = null;
            }
        }

        internal SpecialField(CellsFormatterParams formatterParam,
            int fields, string header, string tail, DateTimeFieldType field, bool fullDigits)
            : base(formatterParam, fields, header, tail)
        {
            m_Field = field;
            m_FullDigits = fullDigits;
            if (formatterParam.DBNum > 0 && (field != DateTimeFieldType.Year || !fullDigits))
            {
                m_DBNumGeneral = new DBNumGeneral(formatterParam);
            }
            else
            {
                m_DBNumGeneral = null;
            }
        }

        protected override void FormatValue(FormatOptions options, System.DateTime value, double dv, StringBuilder sb)
        {
            int num;
            // tt is the padding flag actually applied; a two-digit year forces it on.
            bool tt = m_FullDigits;
            switch (m_Field)
            {
                case DateTimeFieldType.Year:
                    if (m_Params.IsHijrah)
                    {
                        num = SimpleDateFormatter.GetHijriYear(value);
                    }
                    else
                    {
                        num = value.Year;
                        // Works together with the month and day mappings below to give the
                        // 1899-12-31 display described above.
                        if (num == 1899)
                        {
                            num = 1900;
                        }
                    }
                    if (m_FullDigits)
                    {
                        if (m_Params.DBNum > 0)
                        {
                            sb.Append(m_Params.DBNumDigitFormatter.Transfer(PalFormatter.IntToStr(num)));
                        }
                        else
                        {
                            sb.Append(PalFormatter.IntToStr(num));
                        }
                        return;
                    }
                    // 2024 gives 24, and 2005 gives 5, which is then padded to 05.
                    num %= 100;
                    // 2位的年份无论如何都用2位表示
                    tt = true;
                    break;
                case DateTimeFieldType.MonthDigit:
                    if (m_Params.IsHijrah)
                    {
                        num = SimpleDateFormatter.GetHijriMonth(value);
                    }
                    else
                    {
                        num = value.Month;
                        if (num == 12 && value.Year == 1899)
                        {
                            num = 1;
                        }
                    }
                    break;
                // Both text-month cases append the Hijri month number as digits whatever IsHijrah
                // is, with no padding or DBNum conversion.
                case DateTimeFieldType.MonthLong:
                    sb.Append(SimpleDateFormatter.GetHijriMonthLong(value));
                    return;
                case DateTimeFieldType.MonthShort:
                    sb.Append(SimpleDateFormatter.GetHijriMonthShort(value));
                    return;
                case DateTimeFieldType.Day:
                    if (m_Params.IsHijrah)
                    {
                        num = SimpleDateFormatter.GetHijriDay(value);
                    }
                    else
                    {
                        num = value.Day;
                        if (num == 31 && value.Year == 1899)
                        {
                            num = 0;
                        }
                    }
                    break;
                case DateTimeFieldType.Hour:
                    if (m_Params.IsHijrah)
                    {
                        num = SimpleDateFormatter.GetHijriHour(value);
                    }
                    else
                    {
                        num = value.Hour;
                        // With an AmPm field the hour becomes 12-hour: 0 gives 12, 13 gives 1, and
                        // 12 stays 12.
                        if (HasField(DateTimeFieldType.AmPm))
                        {
                            if (num > 12)
                            {
                                num -= 12;
                            }
                            else if (num == 0)
                            {
                                num = 12;
                            }
                        }
                    }
                    break;
                case DateTimeFieldType.Minute:
                    num = m_Params.IsHijrah ? SimpleDateFormatter.GetHijriMinute(value) : value.Minute;
                    break;
                case DateTimeFieldType.Second:
                    num = m_Params.IsHijrah ? SimpleDateFormatter.GetHijriSecond(value) : value.Second;
                    break;
                // Any other field writes the value 0.
                default:
                    num = 0;
                    break;
            }
            // In DBNum mode, zero is written as the converted '0', doubled when padding. Other
            // values get one converted '0' when padded and below 10, and DBNumGeneral then writes
            // the number.
            if (m_Params.DBNum > 0)
            {
                if (num == 0)
                {
                    char s = m_Params.DBNumDigitFormatter.Transfer('0');
                    sb.Append(s);
                    if (tt)
                    {
                        sb.Append(s);
                    }
                }
                else
                {
                    if (tt && num < 10)
                    {
                        char s = m_Params.DBNumDigitFormatter.Transfer('0');
                        sb.Append(s);
                    }
                    m_DBNumGeneral.Transfer(num, sb);
                }
            }
            else
            {
                // In plain mode, 7 prints 07 with padding and 7 without.
                if (tt && num < 10)
                {
                    sb.Append('0');
                }
                sb.Append(PalFormatter.IntToStr(num));
            }
        }
    }
}
