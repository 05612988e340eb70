/*
 * Writes the weekday name by formatting through an inner SimpleDateFormatter with the long or
 * short weekday pattern, with 1024 ORed into the field mask.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Util;
using System;
using System.Text;

namespace Aspose.Cells.Format
{

    internal class SpecialWeekDay : AbstractSpecialDateFormatter
    {

        private readonly SimpleDateFormatter m_Formatter;

        private readonly bool m_Cut;

        internal SpecialWeekDay(CellsFormatterParams formatterParam, int fields,
            string header, string tail, bool longFormat)
            : base(formatterParam, fields, header, tail)
        {
            m_Formatter = new SimpleDateFormatter(formatterParam,
                longFormat ? PalDateTimeUtil.GetPatternWeekLong() : PalDateTimeUtil.GetPatternWeekShort(),
                fields | 1024);
            // Short names in a language matching LCID 2052 keep only their last character. The
            // relInfo LID is used when the params LID is 0.
            if (!longFormat && LangCode.IsSameLanguage(2052, formatterParam.LID == 0 ? formatterParam.FormatRelInfo.LID : formatterParam.LID))
            {
                m_Cut = true;
            }
            else
            {
                m_Cut = false;
            }
        }

        protected override void FormatValue(FormatOptions options, System.DateTime dt, double dv, StringBuilder sb)
        {
            // A non-negative serial whose DateTime falls before Constants.Date19000301 takes the
            // weekday of the previous day.
            if (dv >= 0 && dt.Ticks < Constants.Date19000301.Ticks)
            {
                dt = dt.AddDays(-1);
            }
            FormattedInfo info = m_Formatter.Format(
                options, dt, dv, false, NumberPatternType.DateTime);
            // An empty result writes nothing.
            if (info.ValueLength < 1)
            {
                return;
            }
            if (m_Cut)
            {
                info.AppendValueTo(sb, info.ValueLength - 1, 1);
            }
            else
            {
                info.AppendValueTo(sb);
            }
        }
    }
}
