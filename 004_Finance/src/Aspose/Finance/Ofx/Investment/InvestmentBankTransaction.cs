/*
 * Pairs a banking StatementTransaction with the investment sub-account it belongs to, reading both
 * from an XmlNode's children and writing them back under a caller-chosen element name.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
	/// Represents the OFX InvestmentBankTransaction.
    /// </summary>
    public class InvestmentBankTransaction
    {
        #region Fields

        private StatementTransaction m_statementTransaction;
        /// <summary>
        /// An enum with no presence flag, so it always has a value and is always written,
        /// defaulting to the enum's zero value.
        /// </summary>
        private SubAccountEnum m_subAccountFund;

        #endregion

        #region Constructor

        public InvestmentBankTransaction()
        {
        }

        #endregion
        #region Constructor(XmlNode)

        /// <summary>
        /// The sub-account child is matched with Constant.Income_SubAcctFund, the same constant
        /// Income uses, and the writer uses it too, so reading and writing agree. Text that names
        /// no member makes Enum.Parse throw ArgumentException.
        /// </summary>
        internal InvestmentBankTransaction(XmlNode node)
        {
            foreach (XmlNode contentNode in node.ChildNodes)
            {
                if (contentNode.LocalName.Equals(Constant.InvestmentBankTransaction_StatementTransaction))
                {
                    StatementTransaction = new StatementTransaction(contentNode);
                }
                else if (contentNode.LocalName.Equals(Constant.Income_SubAcctFund))
                {
                    SubAccountFund = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), contentNode.InnerText);
                }
            }
        }

        #endregion

        #region Properties

        #region StatementTransaction

        /// <summary>
		/// Gets or sets the StatementTransaction.
        /// </summary>
        public StatementTransaction StatementTransaction
        {
            get
            {
                return m_statementTransaction;
            }
            set
            {
                m_statementTransaction = value;
            }
        }

        #endregion

        #region SubAccountFund

        /// <summary>
		/// Gets or sets the SubAccountFund.
        /// </summary>
        public SubAccountEnum SubAccountFund
        {
            get
            {
                return m_subAccountFund;
            }
            set
            {
                m_subAccountFund = value;
            }
        }

        #endregion
        #endregion

        #region Function

        #region WriteInvestmentBankTransaction

        internal void WriteInvestmentBankTransaction(XmlTextWriter xtw, string elementName)
        {
            xtw.WriteStartElement(elementName);
            if (m_statementTransaction != null)
            {
                // StatementTransaction writes itself through Save under the tag given here; when
                // it is null, no element is written for it.
                m_statementTransaction.Save(xtw, Constant.InvestmentBankTransaction_StatementTransaction);
            }

            // Written after the statement transaction, even if the sub-account was never set.
            xtw.WriteElementString(Constant.Income_SubAcctFund, Enum.GetName(typeof(SubAccountEnum), m_subAccountFund));
            xtw.WriteEndElement();
        }

        #endregion
        #endregion
    }
}
