/*
 * Holds the eight amount fields of an OFX earnings block as raw strings. They are filled either
 * through the public setters or by the internal constructor that reads an XmlNode, and
 * WriteEarnings turns them back into XML. Values are never parsed or checked as numbers, so
 * whatever text was read is written back unchanged. The reader and the writer use the same
 * Constant names, so an element read under one name is written under that name again, though in
 * the writer's fixed order rather than the input order.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
	/// Represents the OFX Earnings.
    /// </summary>
    public class Earnings
    {
        #region Fields

        /// <summary>
        /// Every amount starts as null, which WriteEarnings treats as absent and leaves out; an
        /// empty string is not null and is written as an element.
        /// </summary>
        private string m_preTax = null;
        private string m_afterTax = null;
        private string m_match = null;
        private string m_profitSharing = null;
        private string m_rollover = null;
        private string m_otherVest = null;
        private string m_otherNonvest = null;
        private string m_total = null;

        #endregion

        #region Constructor

        public Earnings()
        {
        }

        #endregion

        #region Constructor(XmlNode)

        /// <summary>
        /// Reads only the direct children of the node, matching on LocalName so a namespace prefix
        /// does not matter, with an ordinal, case-sensitive compare. Children whose name matches
        /// none of the eight constants, including text and comment nodes, are skipped without
        /// error. If the same child appears twice, the later one overwrites the earlier value.
        /// </summary>
        internal Earnings(XmlNode node)
        {
            foreach (XmlNode contentNode in node.ChildNodes)
            {
                if (contentNode.LocalName.Equals(Constant.Earnings_PreTax))
                {
                    // InnerText joins all text below the child, so any nested element's text would
                    // be folded into this value.
                    PreTax = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Earnings_AfterTax))
                {
                    AfterTax = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Earnings_Match))
                {
                    Match = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Earnings_ProfitSharing))
                {
                    ProfitSharing = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Earnings_Rollover))
                {
                    Rollover = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Earnings_OtherVest))
                {
                    OtherVest = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Earnings_OtherNonvest))
                {
                    OtherNonvest = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Earnings_Total))
                {
                    Total = contentNode.InnerText;
                }
            }
        }

        #endregion

        #region Properties

        #region PreTax

        /// <summary>
		/// Gets or sets the PreTax.
        /// </summary>
        public string PreTax
        {
            get
            {
                return m_preTax;
            }
            set
            {
                m_preTax = value;
            }
        }

        #endregion

        #region AfterTax

        /// <summary>
		/// Gets or sets the AfterTax.
        /// </summary>
        public string AfterTax
        {
            get
            {
                return m_afterTax;
            }
            set
            {
                m_afterTax = value;
            }
        }

        #endregion

        #region Match

        /// <summary>
		/// Gets or sets the Match.
        /// </summary>
        public string Match
        {
            get
            {
                return m_match;
            }
            set
            {
                m_match = value;
            }
        }

        #endregion

        #region ProfitSharing

        /// <summary>
		/// Gets or sets the ProfitSharing.
        /// </summary>
        public string ProfitSharing
        {
            get
            {
                return m_profitSharing;
            }
            set
            {
                m_profitSharing = value;
            }
        }

        #endregion

        #region Rollover

        /// <summary>
		/// Gets or sets the Rollover.
        /// </summary>
        public string Rollover
        {
            get
            {
                return m_rollover;
            }
            set
            {
                m_rollover = value;
            }
        }

        #endregion

        #region OtherVest

        /// <summary>
		/// Gets or sets the OtherVest.
        /// </summary>
        public string OtherVest
        {
            get
            {
                return m_otherVest;
            }
            set
            {
                m_otherVest = value;
            }
        }

        #endregion

        #region OtherNonvest

        /// <summary>
		/// Gets or sets the OtherNonvest.
        /// </summary>
        public string OtherNonvest
        {
            get
            {
                return m_otherNonvest;
            }
            set
            {
                m_otherNonvest = value;
            }
        }

        #endregion

        #region Total

        /// <summary>
		/// Gets or sets the Total.
        /// </summary>
        public string Total
        {
            get
            {
                return m_total;
            }
            set
            {
                m_total = value;
            }
        }

        #endregion
        #endregion

        #region Function

        #region WriteEarnings

        /// <summary>
        /// Writes one wrapper element named by the caller, so the same data can sit under different
        /// parent tags; InceptToDate, for example, passes its own earnings constant. The caller
        /// owns the writer and must have it positioned where a child element is allowed.
        /// </summary>
        internal void WriteEarnings(XmlTextWriter xtw, string elementName)
        {
            xtw.WriteStartElement(elementName);
            // Each field is written only when non-null, in this fixed order: pre-tax, after-tax,
            // match, profit sharing, rollover, other vest, other nonvest, total. With every field
            // null the result is just an empty wrapper element.
            if (m_preTax != null)
            {
                xtw.WriteElementString(Constant.Earnings_PreTax, m_preTax);
            }

            if (m_afterTax != null)
            {
                xtw.WriteElementString(Constant.Earnings_AfterTax, m_afterTax);
            }

            if (m_match != null)
            {
                xtw.WriteElementString(Constant.Earnings_Match, m_match);
            }

            if (m_profitSharing != null)
            {
                xtw.WriteElementString(Constant.Earnings_ProfitSharing, m_profitSharing);
            }

            if (m_rollover != null)
            {
                xtw.WriteElementString(Constant.Earnings_Rollover, m_rollover);
            }

            if (m_otherVest != null)
            {
                xtw.WriteElementString(Constant.Earnings_OtherVest, m_otherVest);
            }

            if (m_otherNonvest != null)
            {
                xtw.WriteElementString(Constant.Earnings_OtherNonvest, m_otherNonvest);
            }

            // Total is written as stored and nothing checks it against the other amounts; for
            // example, PreTax 100 and Match 50 with Total 120 is written exactly like that.
            if (m_total != null)
            {
                xtw.WriteElementString(Constant.Earnings_Total, m_total);
            }

            // Closes the wrapper opened at the start; without this call, later siblings would end
            // up nested inside it.
            xtw.WriteEndElement();
        }

        #endregion
        #endregion
    }
}
