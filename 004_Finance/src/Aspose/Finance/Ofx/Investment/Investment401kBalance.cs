/*
 * Holds the balance figures of an OFX 401(k) account: a cash balance, seven source amounts and a
 * total, all kept as raw text, plus a list of named Balance entries. The node constructor reads
 * known children and collects Balance elements found inside a balance-list container.
 * WriteInvestment401kBalance writes the non-null amounts in a fixed order and rebuilds the
 * container only when there are entries. No arithmetic is done: the total is stored and written
 * exactly as given, whatever the other amounts are.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
	/// Represents the OFX Investment401kBalance.
    /// </summary>
    public class Investment401kBalance
    {
        #region Fields

        /// <summary>
        /// Null means absent for every amount; the writer emits only the non-null ones, and an
        /// empty string counts as present.
        /// </summary>
        private string m_cashBalance = null;
        private string m_preTax = null;
        private string m_afterTax = null;
        private string m_match = null;
        private string m_profitSharing = null;
        private string m_rollover = null;
        private string m_otherVest = null;
        private string m_otherNonvest = null;
        private string m_total = null;
        /// <summary>
        /// Created lazily by the BalanceList getter; stays null until that getter is read or a list
        /// is assigned.
        /// </summary>
        private List<Balance> m_balanceList;

        #endregion

        #region Constructor

        /// <summary>
        /// A new instance writes as an empty wrapper, since every amount is null and the list is
        /// not yet created.
        /// </summary>
        public Investment401kBalance()
        {
        }

        #endregion

        #region Constructor(XmlNode)

        /// <summary>
        /// Each direct child is checked against the known names in turn and the first match wins.
        /// Children matching none are ignored, and a repeated amount keeps the last value read.
        /// </summary>
        internal Investment401kBalance(XmlNode node)
        {
            foreach (XmlNode contentNode in node.ChildNodes)
            {
                if (contentNode.LocalName.Equals(Constant.Investment401KBalance_CashBalance))
                {
                    CashBalance = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401KBalance_PreTax))
                {
                    PreTax = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401KBalance_AfterTax))
                {
                    AfterTax = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401KBalance_Match))
                {
                    Match = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401KBalance_ProfitSharing))
                {
                    ProfitSharing = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401KBalance_Rollover))
                {
                    Rollover = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401KBalance_OtherVest))
                {
                    OtherVest = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401KBalance_OtherNonvest))
                {
                    OtherNonvest = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401KBalance_Total))
                {
                    // Total is taken verbatim; for example, PreTax 300 and Match 200 with a Total
                    // of 450 is kept as 450, since nothing recomputes it.
                    Total = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.BalanceList))
                {
                    // Only children of the balance-list container that are named as Balance become
                    // entries, and other children inside it are skipped. If the input has two
                    // containers, entries from both go into the same list in document order.
                    foreach (XmlNode balanceNode in contentNode.ChildNodes)
                    {
                        if (balanceNode.LocalName.Equals(Constant.Balance))
                        {
                            // Adding through the property makes sure the list exists; each Balance
                            // reads its own fields from this child node.
                            BalanceList.Add(new Balance(balanceNode));
                        }
                    }
                }
            }
        }

        #endregion

        #region Properties

        #region CashBalance

        /// <summary>
		/// Gets or sets the CashBalance.
        /// </summary>
        public string CashBalance
        {
            get
            {
                return m_cashBalance;
            }
            set
            {
                m_cashBalance = value;
            }
        }

        #endregion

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

        #region BalanceList

        /// <summary>
		/// Gets or sets the BalanceList.
        /// </summary>
        public List<Balance> BalanceList
        {
            // Never returns null: if the field was null, including after the setter stored null,
            // an empty list is created and kept.
            get
            {
                if (m_balanceList == null)
                {
                    m_balanceList = new List<Balance>();
                }

                return m_balanceList;
            }
            // Keeps the reference the caller passes, so the caller and this object share one list.
            set
            {
                m_balanceList = value;
            }
        }

        #endregion
        #endregion

        #region Function

        #region WriteInvestment401kBalance

        /// <summary>
        /// Writes the wrapper under the caller's name, then cash balance, pre-tax, after-tax,
        /// match, profit sharing, rollover, other vest, other nonvest and total, each only if
        /// non-null, then the balance list.
        /// </summary>
        internal void WriteInvestment401kBalance(XmlTextWriter xtw, string elementName)
        {
            xtw.WriteStartElement(elementName);
            if (m_cashBalance != null)
            {
                xtw.WriteElementString(Constant.Investment401KBalance_CashBalance, m_cashBalance);
            }

            if (m_preTax != null)
            {
                xtw.WriteElementString(Constant.Investment401KBalance_PreTax, m_preTax);
            }

            if (m_afterTax != null)
            {
                xtw.WriteElementString(Constant.Investment401KBalance_AfterTax, m_afterTax);
            }

            if (m_match != null)
            {
                xtw.WriteElementString(Constant.Investment401KBalance_Match, m_match);
            }

            if (m_profitSharing != null)
            {
                xtw.WriteElementString(Constant.Investment401KBalance_ProfitSharing, m_profitSharing);
            }

            if (m_rollover != null)
            {
                xtw.WriteElementString(Constant.Investment401KBalance_Rollover, m_rollover);
            }

            if (m_otherVest != null)
            {
                xtw.WriteElementString(Constant.Investment401KBalance_OtherVest, m_otherVest);
            }

            if (m_otherNonvest != null)
            {
                xtw.WriteElementString(Constant.Investment401KBalance_OtherNonvest, m_otherNonvest);
            }

            if (m_total != null)
            {
                xtw.WriteElementString(Constant.Investment401KBalance_Total, m_total);
            }

            // Reads the field rather than the property so that writing does not allocate; with no
            // entries the whole container is left out instead of being written empty.
            if (m_balanceList != null && m_balanceList.Count > 0)
            {
                xtw.WriteStartElement(Constant.BalanceList);
                foreach (Balance balance in m_balanceList)
                {
                    // Each Balance writes its own element under Constant.Balance, the same name
                    // the constructor accepts inside the container.
                    balance.WriteBalance(xtw, Constant.Balance);
                }

                // Closes the balance-list container before the outer end element below; both are
                // needed to keep the nesting balanced.
                xtw.WriteEndElement();
            }

            xtw.WriteEndElement();
        }

        #endregion
        #endregion
    }
}
