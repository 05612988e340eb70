/*
 * Holds an OFX investment account balance: available cash, margin balance, short balance and
 * buying power as raw text, plus a list of Balance entries. The node constructor fills these from
 * known children and collects Balance elements found inside a balance-list container.
 * WriteInvestmentBalance writes them back in a fixed order under a caller-chosen element name.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
	/// Represents the OFX InvestmentBalance.
    /// </summary>
    public class InvestmentBalance
    {
        #region Fields

        private string m_availableCash = null;
        private string m_marginBalance = null;
        /// <summary>
        /// Stored verbatim as text, so a value such as -25.00 is written back exactly as read.
        /// </summary>
        private string m_shortBalance = null;
        private string m_buyPower = null;
        /// <summary>
        /// Left null until the BalanceList getter is read or a list is assigned; the writer treats
        /// null and empty the same way.
        /// </summary>
        private List<Balance> m_balanceList;

        #endregion

        #region Constructor

        public InvestmentBalance()
        {
        }

        #endregion

        #region Constructor(XmlNode)

        /// <summary>
        /// Children are matched by exact LocalName and unmatched ones are skipped. A repeated
        /// scalar child overwrites the earlier value, while Balance entries accumulate across
        /// containers in document order.
        /// </summary>
        internal InvestmentBalance(XmlNode node)
        {
            foreach (XmlNode contentNode in node.ChildNodes)
            {
                if (contentNode.LocalName.Equals(Constant.InvestmentBalance_AvailableCash))
                {
                    AvailableCash = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.InvestmentBalance_MarginBalance))
                {
                    MarginBalance = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.InvestmentBalance_ShortBalance))
                {
                    ShortBalance = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.InvestmentBalance_BuyPower))
                {
                    BuyPower = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.BalanceList))
                {
                    foreach (XmlNode balanceNode in contentNode.ChildNodes)
                    {
                        if (balanceNode.LocalName.Equals(Constant.Balance))
                        {
                            // The getter creates the list at the first entry, so a node without
                            // any Balance children leaves the field null.
                            BalanceList.Add(new Balance(balanceNode));
                        }
                    }
                }
            }
        }

        #endregion

        #region Properties

        #region AvailableCash

        /// <summary>
		/// Gets or sets the AvailableCash.
        /// </summary>
        public string AvailableCash
        {
            get
            {
                return m_availableCash;
            }
            set
            {
                m_availableCash = value;
            }
        }

        #endregion

        #region MarginBalance

        /// <summary>
		/// Gets or sets the MarginBalance.
        /// </summary>
        public string MarginBalance
        {
            get
            {
                return m_marginBalance;
            }
            set
            {
                m_marginBalance = value;
            }
        }

        #endregion

        #region ShortBalance

        /// <summary>
		/// Gets or sets the ShortBalance.
        /// </summary>
        public string ShortBalance
        {
            get
            {
                return m_shortBalance;
            }
            set
            {
                m_shortBalance = value;
            }
        }

        #endregion

        #region BuyPower

        /// <summary>
		/// Gets or sets the BuyPower.
        /// </summary>
        public string BuyPower
        {
            get
            {
                return m_buyPower;
            }
            set
            {
                m_buyPower = value;
            }
        }

        #endregion

        #region BalanceList

        /// <summary>
		/// Gets or sets the BalanceList.
        /// </summary>
        public List<Balance> BalanceList
        {
            // Never returns null: a missing list is created empty and kept, so callers can call
            // Add directly.
            get
            {
                if (m_balanceList == null)
                {
                    m_balanceList = new List<Balance>();
                }

                return m_balanceList;
            }
            set
            {
                m_balanceList = value;
            }
        }

        #endregion
        #endregion

        #region Function

        #region WriteInvestmentBalance

        /// <summary>
        /// Writes available cash, margin balance, short balance and buying power when non-null,
        /// then the balance list, all inside the caller-named wrapper.
        /// </summary>
        internal void WriteInvestmentBalance(XmlTextWriter xtw, string elementName)
        {
            xtw.WriteStartElement(elementName);
            if (m_availableCash != null)
            {
                xtw.WriteElementString(Constant.InvestmentBalance_AvailableCash, m_availableCash);
            }

            if (m_marginBalance != null)
            {
                xtw.WriteElementString(Constant.InvestmentBalance_MarginBalance, m_marginBalance);
            }

            if (m_shortBalance != null)
            {
                xtw.WriteElementString(Constant.InvestmentBalance_ShortBalance, m_shortBalance);
            }

            if (m_buyPower != null)
            {
                xtw.WriteElementString(Constant.InvestmentBalance_BuyPower, m_buyPower);
            }

            // Uses the field so that writing does not allocate a list; a null or empty list
            // produces no container element at all.
            if (m_balanceList != null && m_balanceList.Count > 0)
            {
                xtw.WriteStartElement(Constant.BalanceList);
                foreach (Balance balance in m_balanceList)
                {
                    // A null entry would throw NullReferenceException here, partway through the
                    // output.
                    balance.WriteBalance(xtw, Constant.Balance);
                }

                xtw.WriteEndElement();
            }

            xtw.WriteEndElement();
        }

        #endregion
        #endregion
    }
}
