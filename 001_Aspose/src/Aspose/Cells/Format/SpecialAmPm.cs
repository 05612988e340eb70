/*
 * Writes the morning or afternoon marker for a time, using the strings given to the constructor.
 */
using System.Text;

namespace Aspose.Cells.Format
{

    internal class SpecialAmPm : AbstractSpecialDateFormatter
    {
        private readonly string m_Am;
        private readonly string m_Pm;

        internal SpecialAmPm(CellsFormatterParams formatterParam, int fields, string header, string tail,
            string am, string pm)
            : base(formatterParam, fields, header, tail)
        {
            m_Am = am;
            m_Pm = pm;
        }

        protected override void FormatValue(FormatOptions options, System.DateTime dt, double dv, StringBuilder sb)
        {
            // Hours 0 to 11 take m_Am and hours 12 to 23 take m_Pm, so noon prints the afternoon
            // text.
            if (dt.Hour < 12)
            {
                sb.Append(m_Am);
            }
            else
            {
                sb.Append(m_Pm);
            }
        }
    }
}
