/*
 * Describes when a context applies: at an instant, over a duration with start and end dates, or
 * forever. The public constructors set the kind and dates directly. The two internal readers walk
 * the children of a Dom Element or a System.Xml node; each recognised child sets the kind, and its
 * text is parsed as a DateTime. Any date that is never supplied stays DateTime.MinValue.
 */
namespace Aspose.Finance.Xbrl
{
    using Aspose.Finance.Xbrl.Dom;
    using System;
    using System.Xml;

    public class ContextPeriod
    {
        private ContextPeriodType periodType;
        /// <summary>
        /// DateTime.MinValue marks a date that was never set or failed to parse.
        /// </summary>
        private DateTime startDate = DateTime.MinValue;
        private DateTime endDate = DateTime.MinValue;
        private DateTime instantDate = DateTime.MinValue;

        public ContextPeriod(DateTime startDate, DateTime endDate)
        {
            periodType = ContextPeriodType.Duration;
            this.startDate = startDate;
            this.endDate = endDate;
        }

        public ContextPeriod(DateTime instantDate)
        {
            periodType = ContextPeriodType.Instant;
            this.instantDate = instantDate;
        }

        /// <summary>
        /// Leaves all three dates at MinValue; they can be set afterwards through the properties.
        /// </summary>
        public ContextPeriod(ContextPeriodType peroidType)
        {
            periodType = peroidType;
        }

        /// <summary>
        /// Children are processed in order, so the kind reflects the last recognised child, and
        /// both start and end children set Duration. Each child fills only one date, so a duration
        /// gets both dates only when both children are present.
        /// </summary>
        internal ContextPeriod(Element element)
        {
            foreach (Element child in element.ChildElements)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901570998)))
                {
                    periodType = ContextPeriodType.Instant;
                    DateTime instant = DateTime.MinValue;
                    // TryParse's return value is ignored. On failure it writes DateTime.MinValue
                    // into instant. With no format provider, parsing follows the current culture.
                    DateTime.TryParse(child.TextContent, out instant);
                    InstantDate = instant;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543863)))
                {
                    periodType = ContextPeriodType.Forever;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543845)))
                {
                    periodType = ContextPeriodType.Duration;
                    DateTime start = DateTime.MinValue;
                    DateTime.TryParse(child.TextContent, out start);
                    PeriodStartDate = start;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543765)))
                {
                    periodType = ContextPeriodType.Duration;
                    DateTime end = DateTime.MinValue;
                    DateTime.TryParse(child.TextContent, out end);
                    PeriodEndDate = end;
                }
            }
        }

        /// <summary>
        /// Mirrors the Element reader but uses InnerText, so text spread over nested nodes is
        /// joined before parsing.
        /// </summary>
        internal ContextPeriod(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901570998)))
                {
                    periodType = ContextPeriodType.Instant;
                    DateTime instant = DateTime.MinValue;
                    DateTime.TryParse(child.InnerText, out instant);
                    InstantDate = instant;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543863)))
                {
                    periodType = ContextPeriodType.Forever;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543845)))
                {
                    periodType = ContextPeriodType.Duration;
                    DateTime start = DateTime.MinValue;
                    DateTime.TryParse(child.InnerText, out start);
                    PeriodStartDate = start;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543765)))
                {
                    periodType = ContextPeriodType.Duration;
                    DateTime end = DateTime.MinValue;
                    DateTime.TryParse(child.InnerText, out end);
                    PeriodEndDate = end;
                }
            }
        }

        public ContextPeriodType PeriodType
        {
            get
            {
                return periodType;
            }
            set
            {
                periodType = value;
            }
        }

        public DateTime PeriodStartDate
        {
            get
            {
                return startDate;
            }
            set
            {
                startDate = value;
            }
        }

        public DateTime PeriodEndDate
        {
            get
            {
                return endDate;
            }
            set
            {
                endDate = value;
            }
        }

        public DateTime InstantDate
        {
            get
            {
                return instantDate;
            }
            set
            {
                instantDate = value;
            }
        }
    }
}
