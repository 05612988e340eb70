/*
 * Represents an inception-to-date summary: a start and end date as raw strings plus optional
 * contributions, withdrawals and earnings blocks. The node constructor sends each matching child
 * to the constructor of the right nested type. WriteInceptToDate asks each non-null nested object
 * to write itself, so this class only fixes the tag names and their order. Investment401kSummary
 * uses it for its inception-to-date slot.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
	/// Represents the OFX InceptToDate.
    /// </summary>
    public class InceptToDate
    {
        #region Fields

        private string m_startDate = null;
        private string m_endDate = null;
        /// <summary>
        /// The three nested blocks default to null, meaning absent; nothing creates them on demand,
        /// so callers must assign one before setting its fields.
        /// </summary>
        private Contributions m_contributions;
        private Withdrawals m_withdrawals;
        private Earnings m_earnings;

        #endregion

        #region Constructor

        public InceptToDate()
        {
        }

        #endregion

        #region Constructor(XmlNode)

        /// <summary>
        /// Scans direct children by exact LocalName and ignores any other child. A second
        /// Contributions, Withdrawals or Earnings child replaces the object built from the first
        /// one rather than merging with it.
        /// </summary>
        internal InceptToDate(XmlNode node)
        {
            foreach (XmlNode contentNode in node.ChildNodes)
            {
                if (contentNode.LocalName.Equals(Constant.InceptToDate_StartDate))
                {
                    StartDate = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.InceptToDate_EndDate))
                {
                    EndDate = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.InceptToDate_Contributions))
                {
                    Contributions = new Contributions(contentNode);
                }
                else if (contentNode.LocalName.Equals(Constant.InceptToDate_Withdrawals))
                {
                    Withdrawals = new Withdrawals(contentNode);
                }
                else if (contentNode.LocalName.Equals(Constant.InceptToDate_Earnings))
                {
                    // The Earnings constructor reads this child's own children, so the eight
                    // earnings amounts stay nested one level below this element.
                    Earnings = new Earnings(contentNode);
                }
            }
        }

        #endregion

        #region Properties

        #region StartDate

        /// <summary>
		/// Gets or sets the StartDate.
        /// </summary>
        public string StartDate
        {
            get
            {
                return m_startDate;
            }
            set
            {
                m_startDate = value;
            }
        }

        #endregion

        #region EndDate

        /// <summary>
		/// Gets or sets the EndDate.
        /// </summary>
        public string EndDate
        {
            get
            {
                return m_endDate;
            }
            set
            {
                m_endDate = value;
            }
        }

        #endregion

        #region Contributions

        /// <summary>
		/// Gets or sets the Contributions.
        /// </summary>
        public Contributions Contributions
        {
            get
            {
                return m_contributions;
            }
            set
            {
                m_contributions = value;
            }
        }

        #endregion

        #region Withdrawals

        /// <summary>
		/// Gets or sets the Withdrawals.
        /// </summary>
        public Withdrawals Withdrawals
        {
            get
            {
                return m_withdrawals;
            }
            set
            {
                m_withdrawals = value;
            }
        }

        #endregion

        #region Earnings

        /// <summary>
		/// Gets or sets the Earnings.
        /// </summary>
        public Earnings Earnings
        {
            get
            {
                return m_earnings;
            }
            set
            {
                m_earnings = value;
            }
        }

        #endregion
        #endregion

        #region Function

        #region WriteInceptToDate

        /// <summary>
        /// Writes the wrapper under the caller's name, then start date, end date, contributions,
        /// withdrawals and earnings, each only if not null. An object with nothing set produces an
        /// empty wrapper.
        /// </summary>
        internal void WriteInceptToDate(XmlTextWriter xtw, string elementName)
        {
            xtw.WriteStartElement(elementName);
            if (m_startDate != null)
            {
                xtw.WriteElementString(Constant.InceptToDate_StartDate, m_startDate);
            }

            if (m_endDate != null)
            {
                xtw.WriteElementString(Constant.InceptToDate_EndDate, m_endDate);
            }

            if (m_contributions != null)
            {
                m_contributions.WriteContributions(xtw, Constant.InceptToDate_Contributions);
            }

            if (m_withdrawals != null)
            {
                // Withdrawals uses a method named WriteXml, while the other two nested types use
                // type-specific names; each one takes the writer and the tag to use.
                m_withdrawals.WriteXml(xtw, Constant.InceptToDate_Withdrawals);
            }

            if (m_earnings != null)
            {
                m_earnings.WriteEarnings(xtw, Constant.InceptToDate_Earnings);
            }

            xtw.WriteEndElement();
        }

        #endregion
        #endregion
    }
}
