/*
 * Writes the Japanese era name for a serial date value. Fixed serial thresholds choose the era,
 * and the digit count chooses the form.
 */
using System.Text;

namespace Aspose.Cells.Format
{

    /// <summary>
    /// For JP_G
    /// </summary>
    internal class SpecialG : AbstractSpecialDateFormatter
    {
        /// <summary>
        /// Serial values at which each later era starts. FormatValue repeats the same numbers as
        /// literals, as SpecialEra does.
        /// </summary>
        internal const int JP_T = 4595;
        internal const int JP_S = 9856;
        internal const int JP_H = 32516;
        internal const int JP_R = 43586;

        /// <summary>
        /// A value of 1 selects a Latin initial, 2 the first kanji of the era name, and 3 or more
        /// both kanji.
        /// </summary>
        private readonly int m_Digits;

        internal SpecialG(CellsFormatterParams formatterParam, int fields, int digits, string header, string tail)
            : base(formatterParam, fields, header, tail)
        {
            m_Digits = digits;
        }

        protected override void FormatValue(FormatOptions options, System.DateTime value, double dv, StringBuilder sb)
        {
            // Serials below 4595 give 明治 with 3 or more digits, 明 with 2 and M with 1. Each later
            // range moves to the next era, and 43586 and above give 令和. A serial of exactly 32516
            // already falls in 平成.
            if (dv < 4595)
            {
                if (m_Digits > 2)
                {
                    sb.Append('明');
                    sb.Append('治');
                }
                else
                {
                    sb.Append(m_Digits == 1 ? 'M' : '明');
                }
            }
            else if (dv < 9856)
            {
                if (m_Digits > 2)
                {
                    sb.Append('大');
                    sb.Append('正');
                }
                else
                {
                    sb.Append(m_Digits == 1 ? 'T' : '大');
                }
            }
            else if (dv < 32516)
            {
                if (m_Digits > 2)
                {
                    sb.Append('昭');
                    sb.Append('和');
                }
                else
                {
                    sb.Append(m_Digits == 1 ? 'S' : '昭');
                }
            }
            else if (dv < 43586)
            {
                if (m_Digits > 2)
                {
                    sb.Append('平');
                    sb.Append('成');
                }
                else
                {
                    sb.Append(m_Digits == 1 ? 'H' : '平');
                }
            }
            else
            {
                if (m_Digits > 2)
                {
                    sb.Append('令');
                    sb.Append('和');
                }
                else
                {
                    sb.Append(m_Digits == 1 ? 'R' : '令');
                }
            }
        }
    }
}
