/*
 * Writes the fraction of a second after the culture's decimal separator, scaled to the requested
 * digit count and zero-padded on the left.
 */
using Aspose.Cells.Internal.Porting;
using System.Text;

namespace Aspose.Cells.Format
{

    internal class SpecialMilliSecond : AbstractSpecialDateFormatter
    {

        private readonly int m_Length;

        internal SpecialMilliSecond(CellsFormatterParams formatterParam, int fields,
            string header, string tail, int length)
            : base(formatterParam, fields, header, tail)
        {
            m_Length = length;
        }

        protected override void FormatValue(FormatOptions options, System.DateTime dt, double dv, StringBuilder sb)
        {
            // Length 1 keeps tenths and length 2 keeps hundredths, both truncated, so 987 ms gives
            // 9 or 98. Other lengths keep all the milliseconds.
            int millisecond = dt.Millisecond;
            if (m_Length == 1)
            {
                millisecond = (int)(millisecond / 100f);
            }
            else if (m_Length == 2)
            {
                millisecond = (int)(millisecond / 10f);
            }

            sb.Append(m_Params.FormatRelInfo.CultureInfo.NumberFormat.NumberDecimalSeparator);
            string tpMS = PalFormatter.IntToStr(millisecond);
            DBNumDigitFormatter digitFormatter = m_Params.DBNumDigitFormatter;
            if (digitFormatter != null)
            {
                // Pads zeros on the left up to m_Length, so 5 ms at length 3 prints .005 and 40 ms
                // at length 2 prints .04.
                if (tpMS.Length < m_Length)
                {
                    char s = digitFormatter.Transfer('0');
                    for (int i = tpMS.Length; i < m_Length; i++)
                    {
                        sb.Append(s);
                    }
                }
                sb.Append(digitFormatter.Transfer(tpMS));
            }
            else
            {
                for (int i = tpMS.Length; i < m_Length; i++)
                {
                    sb.Append('0');
                }
                sb.Append(tpMS);
            }
        }

    }
}
