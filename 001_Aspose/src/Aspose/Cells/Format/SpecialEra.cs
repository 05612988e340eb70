/*
 * Writes a year as digits: either the plain Gregorian year, or the year within a Japanese era
 * chosen by the serial value.
 */
using Aspose.Cells.Internal.Porting;
using System;
using System.Text;

namespace Aspose.Cells.Format
{

    /// <summary>
    /// For Japanese Era
    /// </summary>
    internal class SpecialEra : AbstractSpecialDateFormatter
    {
        /// <summary>
        /// These bases are subtracted from the Gregorian year to give the year within each era; the
        /// serial thresholds in FormatValue choose which one applies.
        /// </summary>
        private const int JP_M_BASE = 1867;
        private const int JP_T_BASE = 1911;
        private const int JP_S_BASE = 1925;
        private const int JP_H_BASE = 1988;
        private const int JP_R_BASE = 2018;

        private readonly bool m_Full;
        private readonly bool m_Plain;

        internal SpecialEra(CellsFormatterParams formatterParam, int fields, String header, String tail,
            bool full, bool plain)
            : base(formatterParam, fields, header, tail)
        {
            m_Full = full;
            m_Plain = plain;
        }

        protected override void FormatValue(FormatOptions options, DateTime value, double dv, StringBuilder sb)
        {
            // Plain mode prints the Gregorian year, in full or modulo 100.
            if (m_Plain)
            {
                sb.Append(PalFormatter.IntToStr(m_Full ? value.Year : value.Year % 100));
            }
            else
            {
                int offset;
                // These serial limits match the JP_T, JP_S, JP_H and JP_R constants in SpecialG,
                // so they must change together. For example, year 2000 with dv between 32516 and
                // 43585 gives 2000 - 1988 = 12; a result of 3 would print as 03 in full mode.
                if (dv < 4595)
                    offset = JP_M_BASE;
                else if (dv < 9856)
                    offset = JP_T_BASE;
                else if (dv < 32516)
                    offset = JP_S_BASE;
                else if (dv < 43586)
                    offset = JP_H_BASE;
                else
                    offset = JP_R_BASE;
                if (m_Full)
                {
                    int jy = value.Year - offset;
                    if (jy < 10)
                    {
                        sb.Append('0');
                    }
                    sb.Append(PalFormatter.IntToStr(jy));
                }
                else
                {
                    sb.Append(PalFormatter.IntToStr(value.Year - offset));
                }
            }
        }
    }
}
