/*
 * Writes a single letter for the month. It formats the date with a short text-month pattern
 * through an inner SimpleDateFormatter and keeps the first character. Fixed Latin initials are
 * used when that output is empty.
 */
using System.Text;

namespace Aspose.Cells.Format
{

    internal class SpecialMMMMM : AbstractSpecialDateFormatter
    {

        /// <summary>
        /// Built once per instance from the short text-month pattern for these fields, with 4 ORed
        /// into the field mask.
        /// </summary>
        private readonly SimpleDateFormatter m_Formatter;

        internal SpecialMMMMM(CellsFormatterParams formatterParam, int fields, string header, string tail)
            : base(formatterParam, fields, header, tail)
        {
            m_Formatter = new SimpleDateFormatter(formatterParam,
                GetProgPatternTextMonthShort(fields), fields | 4);
        }

        protected override void FormatValue(FormatOptions options, System.DateTime value, double dv, StringBuilder sb)
        {
            // round is false, so the inner formatter adds no 500 ms; a negative serial comes back
            // masked from this call.
            FormattedInfo info = m_Formatter.Format(options, value, dv, false, NumberPatternType.DateTime);
            char[] cs = info.Value;
            if (cs.Length != 0)
            {
                sb.Append(cs[0]);
            }
            else
            {
                // The fallback initials follow the English month names, so June and July both give
                // J.
                switch (value.Month)
                {
                    case 1:
                    case 6:
                    case 7:
                        sb.Append('J');
                        break;
                    case 2:
                        sb.Append('F');
                        break;
                    case 3:
                    case 5: // May
                        sb.Append('M');
                        break;
                    case 4:
                    case 8:
                        sb.Append('A');
                        break;
                    case 9:
                        sb.Append('S');
                        break;
                    case 10:
                        sb.Append('O');
                        break;
                    case 11:
                        sb.Append('N');
                        break;
                    case 12:
                        // 1899-12-31 prints J, matching the month 1 that SpecialField shows for
                        // that date.
                        if (value.Year == 1899 && value.Day == 31)
                        {
                            sb.Append('J');  // Jan
                        }
                        else
                        {
                            sb.Append('D');
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
