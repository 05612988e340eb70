/*
 * Groups up to three period summaries of a 401(k) account: year-to-date, inception-to-date and
 * period-to-date. Reading hands each matching child to the nested type's constructor. Writing asks
 * each non-null block to write itself, in that fixed order, inside a wrapper named by the caller.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
	/// Represents the OFX Investment401kSummary.
    /// </summary>
    public class Investment401kSummary
    {
        #region Fields

        /// <summary>
        /// All three are null until read or assigned, and a null block is simply not written.
        /// </summary>
        private YearToDate m_yearToDate;
        private InceptToDate m_inceptToDate;
        private PeriodToDate m_periodToDate;

        #endregion

        #region Constructor

        public Investment401kSummary()
        {
        }

        #endregion

        #region Constructor(XmlNode)

        /// <summary>
        /// Direct children are matched by exact LocalName and others are ignored; a repeated child
        /// replaces the block built from the earlier one.
        /// </summary>
        internal Investment401kSummary(XmlNode node)
        {
            foreach (XmlNode contentNode in node.ChildNodes)
            {
                if (contentNode.LocalName.Equals(Constant.Investment401KSummary_YearToDate))
                {
                    YearToDate = new YearToDate(contentNode);
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401KSummary_InceptToDate))
                {
                    InceptToDate = new InceptToDate(contentNode);
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401KSummary_PeriodToDate))
                {
                    PeriodToDate = new PeriodToDate(contentNode);
                }
            }
        }

        #endregion

        #region Properties

        #region YearToDate

        /// <summary>
		/// Gets or sets the YearToDate.
        /// </summary>
        public YearToDate YearToDate
        {
            get
            {
                return m_yearToDate;
            }
            set
            {
                m_yearToDate = value;
            }
        }

        #endregion

        #region InceptToDate

        /// <summary>
		/// Gets or sets the InceptToDate.
        /// </summary>
        public InceptToDate InceptToDate
        {
            get
            {
                return m_inceptToDate;
            }
            set
            {
                m_inceptToDate = value;
            }
        }

        #endregion

        #region PeriodToDate

        /// <summary>
		/// Gets or sets the PeriodToDate.
        /// </summary>
        public PeriodToDate PeriodToDate
        {
            get
            {
                return m_periodToDate;
            }
            set
            {
                m_periodToDate = value;
            }
        }

        #endregion
        #endregion

        #region Function

        #region WriteInvestment401kSummary

        /// <summary>
        /// The tag names come from this class's constants, not from the nested types, so each
        /// nested object writes under the name chosen here. YearToDate uses a method named
        /// WriteXml, the other two use type-specific names.
        /// </summary>
        internal void WriteInvestment401kSummary(XmlTextWriter xtw, string elementName)
        {
            xtw.WriteStartElement(elementName);
            if (m_yearToDate != null)
            {
                m_yearToDate.WriteXml(xtw, Constant.Investment401KSummary_YearToDate);
            }

            if (m_inceptToDate != null)
            {
                m_inceptToDate.WriteInceptToDate(xtw, Constant.Investment401KSummary_InceptToDate);
            }

            if (m_periodToDate != null)
            {
                m_periodToDate.WritePeriodToDate(xtw, Constant.Investment401KSummary_PeriodToDate);
            }

            // With all three blocks null, only the empty wrapper is written.
            xtw.WriteEndElement();
        }

        #endregion
        #endregion
    }
}
