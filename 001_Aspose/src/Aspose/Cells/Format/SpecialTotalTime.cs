/*
 * Writes elapsed time as a total count of hours, minutes, seconds or days. The count comes from
 * the serial number itself rather than the DateTime, which is why NeedNumber is true and
 * NeedDateTime false.
 */
using Aspose.Cells.Internal.Porting;
using System;
using System.Globalization;
using System.Text;

namespace Aspose.Cells.Format
{

    internal class SpecialTotalTime : AbstractSpecialDateFormatter
    {

        /// <summary>
        /// Milliseconds per day, used to round the serial to whole milliseconds.
        /// </summary>
        private const double m_MilliBase = 86400000.0;

        private readonly double m_Base;

        private readonly int m_Length;

        private readonly DBNumGeneral m_DBNumGeneral;

        internal SpecialTotalTime(CellsFormatterParams formatterParam,
            int fields, string header, string tail, int type, int length)
            : base(formatterParam, fields, header, tail)
        {
            m_Length = length;
            // type 0 counts hours, 1 minutes and 2 seconds; any other value counts days.
            switch (type)
            {
                case 0:
                    m_Base = 24;
                    break;
                case 1:
                    m_Base = 1440;
                    break;
                case 2:
                    m_Base = 86400;
                    break;
                default:
                    m_Base = 1;
                    break;
            }
            if (formatterParam.DBNum > 0)
            {
                m_DBNumGeneral = new DBNumGeneral(formatterParam);
            }
            else
            {
                m_DBNumGeneral = null;
            }
        }

        public override bool NeedNumber
        {
            get { return true; }
        }

        public override bool NeedDateTime
        {
            get { return false; }
        }

        protected override void FormatValue(FormatOptions options, System.DateTime dt, double dv, StringBuilder sb)
        {
            long calc;
            // Only the seconds base exceeds 72000, and it rounds half away from zero, so dv 0.5
            // gives 43200. Hours, minutes and days first round dv to whole milliseconds and then
            // truncate toward zero, so 1.99 days in hours is 47.76 and prints as 47.
            if (m_Base > 72000)
            {
                if (dv < 0)
                {
                    calc = (long)((dv * m_Base) - 0.5);
                }
                else
                {
                    calc = (long)((dv * m_Base) + 0.5);
                }
            }
            else
            {
                calc = (int)(Math.Round(dv * m_MilliBase, 0) / m_MilliBase * m_Base);
            }
            // A negative total prints a minus sign followed by its magnitude.
            if (calc < 0)
            {
                sb.Append('-');
                calc = -calc;
            }
            if (m_DBNumGeneral != null)
            {
                int len;
                // len counts decimal digits, so 345 gives 3. Zero counts as 0 digits, so it prints
                // only m_Length converted zeros.
                if (calc == 0)
                {
                    len = 0;
                }
                else
                {
                    len = (int)Math.Log10(calc) + 1;
                }
                if (len < m_Length)
                {
                    char s = m_Params.DBNumDigitFormatter.Transfer('0');
                    for (; len < m_Length; len++)
                    {
                        sb.Append(s);
                    }
                }
                if (calc > 0)
                {
                    m_DBNumGeneral.Transfer((int)calc, sb);
                }
            }
            else
            {
                string num1 = calc.ToString(CultureInfo.InvariantCulture);
                // Left-pads with zeros to m_Length, so 5 at length 2 prints 05.
                for (int i = num1.Length; i < m_Length; i++)
                {
                    sb.Append('0');
                }
                sb.Append(num1);
            }
        }
    }
}
