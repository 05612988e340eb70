/*
 * Extends AbstractInvestmentTransaction with the fields of an income entry: security, income type,
 * total, two sub-accounts, a tax-exempt flag, withholding, currency, original currency and a
 * 401(k) source. Parsing passes the node to the base constructor first and then reads this class's
 * own children from the same node. Writing opens the wrapper, lets the base write its part, then
 * writes this class's part. Two value-type fields, the tax-exempt flag and the 401(k) source, have
 * companion booleans that record whether they were ever set, since a bool or enum cannot be null.
 */
using System;
using System.Xml;
using Aspose.Finance.Ofx.Banking;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
	/// Represents the OFX Income.
    /// </summary>
    public class Income : AbstractInvestmentTransaction
    {
        #region Fields

        private SecurityId m_securityId = null;
        /// <summary>
        /// IncomeType and both sub-account enums have no presence flag and are always written,
        /// using their zero value when never set.
        /// </summary>
        private IncomeEnum m_incomeType;
        private string m_total = null;
        private SubAccountEnum m_subAccountSecurity;
        private SubAccountEnum m_subAccountFund;
        private bool m_taxExempt;
        /// <summary>
        /// Lets the writer tell an unset TaxExempt from an explicit false; once true it stays true,
        /// as no shown code clears it.
        /// </summary>
        private bool m_hasTaxExempt = false;
        private string m_withholding = null;
        private Currency m_currency = null;
        private Currency m_originCurrency = null;
        private Investment401kSourceEnum m_investment401kSource;
        private bool m_hasCheckedInvestment401kSource = false;

        #endregion

        #region Constructor

        public Income()
        {
        }

        #endregion

        #region Constructor(XmlNode)

        /// <summary>
        /// The base constructor is handed the same node before this loop runs. This loop then sees
        /// every child again, acts only on the names listed here and skips the rest.
        /// </summary>
        internal Income(XmlNode node)
            : base(node)
        {
            foreach (XmlNode contentNode in node.ChildNodes)
            {
                if (contentNode.LocalName.Equals(Constant.Income_SecurityId))
                {
                    SecurityId = new SecurityId(contentNode);
                }
                else if (contentNode.LocalName.Equals(Constant.Income_IncomeType))
                {
                    // Enum.Parse throws ArgumentException on text that names no member, such as an
                    // empty element, which stops construction of the whole transaction.
                    IncomeType = (IncomeEnum)Enum.Parse(typeof(IncomeEnum), contentNode.InnerText);
                }
                else if (contentNode.LocalName.Equals(Constant.Income_Total))
                {
                    Total = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Income_SubAcctSec))
                {
                    SubAccountSecurity = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), contentNode.InnerText);
                }
                else if (contentNode.LocalName.Equals(Constant.Income_SubAcctFund))
                {
                    SubAccountFund = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), contentNode.InnerText);
                }
                else if (contentNode.LocalName.Equals(Constant.Income_TaxExempt))
                {
                    // If InvariantFormatter.ParseBoolean throws, neither the value nor the
                    // presence flag is changed.
                    TaxExempt = InvariantFormatter.ParseBoolean(contentNode.InnerText);
                    m_hasTaxExempt = true;
                }
                else if (contentNode.LocalName.Equals(Constant.Income_Withholding))
                {
                    Withholding = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Currency))
                {
                    // Currency and original currency are both Currency objects, told apart only by
                    // element name, Constant.Currency versus Constant.OriginalCurrency, on read
                    // and on write.
                    Currency = new Currency(contentNode);
                }
                else if (contentNode.LocalName.Equals(Constant.OriginalCurrency))
                {
                    OriginCurrency = new Currency(contentNode);
                }
                else if (contentNode.LocalName.Equals(Constant.Income_Investment401kSource))
                {
                    Investment401kSource = (Investment401kSourceEnum)Enum.Parse(typeof(Investment401kSourceEnum), contentNode.InnerText);
                    m_hasCheckedInvestment401kSource = true;
                }
            }
        }

        #endregion

        #region Properties

        #region SecurityId

        /// <summary>
		/// Gets or sets the SecurityId.
        /// </summary>
        public SecurityId SecurityId
        {
            get
            {
                return m_securityId;
            }
            set
            {
                m_securityId = value;
            }
        }

        #endregion

        #region IncomeType

        /// <summary>
		/// Gets or sets the IncomeType.
        /// </summary>
        public IncomeEnum IncomeType
        {
            get
            {
                return m_incomeType;
            }
            set
            {
                m_incomeType = value;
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

        #region SubAccountSecurity

        /// <summary>
		/// Gets or sets the SubAccountSecurity.
        /// </summary>
        public SubAccountEnum SubAccountSecurity
        {
            get
            {
                return m_subAccountSecurity;
            }
            set
            {
                m_subAccountSecurity = value;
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

        #region TaxExempt

        /// <summary>
		/// Gets or sets the TaxExempt.
        /// </summary>
        public bool TaxExempt
        {
            get
            {
                return m_taxExempt;
            }
            // Any assignment, including false, marks the value as present so that WriteIncome
            // emits it.
            set
            {
                m_taxExempt = value;
                m_hasTaxExempt = true;
            }
        }

        #endregion

        #region Withholding

        /// <summary>
		/// Gets or sets the Withholding.
        /// </summary>
        public string Withholding
        {
            get
            {
                return m_withholding;
            }
            set
            {
                m_withholding = value;
            }
        }

        #endregion

        #region Currency

        /// <summary>
		/// Gets or sets the Currency.
        /// </summary>
        public Currency Currency
        {
            get
            {
                return m_currency;
            }
            set
            {
                m_currency = value;
            }
        }

        #endregion

        #region OriginCurrency

        /// <summary>
		/// Gets or sets the OriginCurrency.
        /// </summary>
        public Currency OriginCurrency
        {
            get
            {
                return m_originCurrency;
            }
            set
            {
                m_originCurrency = value;
            }
        }

        #endregion

        #region Investment401kSource

        /// <summary>
		/// Gets or sets the Investment401kSource.
        /// </summary>
        public Investment401kSourceEnum Investment401kSource
        {
            get
            {
                return m_investment401kSource;
            }
            set
            {
                m_investment401kSource = value;
                m_hasCheckedInvestment401kSource = true;
            }
        }

        #endregion
        #endregion

        #region Function

        #region WriteIncome

        /// <summary>
        /// Order matters here. The base transaction fields are written first inside the wrapper,
        /// then security id, income type, total, the two sub-accounts, tax-exempt, withholding,
        /// currency, original currency and 401(k) source. Calling the base writer after these
        /// children would move its elements to the end.
        /// </summary>
        internal void WriteIncome(XmlTextWriter xtw, string elementName)
        {
            xtw.WriteStartElement(elementName);
            base.WriteInvestmentTransaction(xtw);
            if (m_securityId != null)
            {
                m_securityId.WriteSecurityId(xtw, Constant.Income_SecurityId);
            }

            // Enum.GetName gives the member name for the stored value, or null if no member has
            // that value, in which case the element is written with no text.
            xtw.WriteElementString(Constant.Income_IncomeType, Enum.GetName(typeof(IncomeEnum), m_incomeType));
            if (m_total != null)
            {
                xtw.WriteElementString(Constant.Income_Total, m_total);
            }

            xtw.WriteElementString(Constant.Income_SubAcctSec, Enum.GetName(typeof(SubAccountEnum), m_subAccountSecurity));
            xtw.WriteElementString(Constant.Income_SubAcctFund, Enum.GetName(typeof(SubAccountEnum), m_subAccountFund));
            // Written only if TaxExempt was set or read, so output built from a source without it
            // stays without it.
            if (m_hasTaxExempt)
            {
                xtw.WriteElementString(Constant.Income_TaxExempt, InvariantFormatter.ToInvariantString(m_taxExempt));
            }

            if (m_withholding != null)
            {
                xtw.WriteElementString(Constant.Income_Withholding, m_withholding);
            }

            if (m_currency != null)
            {
                m_currency.WriteCurrencyXml(xtw, Constant.Currency);
            }

            if (m_originCurrency != null)
            {
                m_originCurrency.WriteCurrencyXml(xtw, Constant.OriginalCurrency);
            }

            // Same presence rule as TaxExempt: an untouched source is left out, while any assigned
            // source is written by name.
            if (m_hasCheckedInvestment401kSource)
            {
                xtw.WriteElementString(Constant.Income_Investment401kSource, Enum.GetName(typeof(Investment401kSourceEnum), m_investment401kSource));
            }

            xtw.WriteEndElement();
        }

        #endregion
        #endregion
    }
}
