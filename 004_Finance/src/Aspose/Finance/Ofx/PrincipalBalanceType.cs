/*
 * Holds a balance amount, principal year-to-date and loan-to-date figures, and an as-of date, all
 * as raw strings. The internal constructor copies the text of matching child elements into the
 * fields, and WriteBalance writes the non-null ones back, in a fixed order, under a wrapper tag
 * named by the caller. No amounts or dates are parsed here, so values round-trip exactly as text,
 * including any formatting the source used.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx
{
	/// <summary>
    /// Aggregate containing account balance
    /// </summary>
    public class PrincipalBalanceType
    {

        #region Fields
        /// <summary>
        /// Amounts are kept as strings, so a value such as 1,234.50 is neither rejected nor
        /// converted. Callers that need a number must parse it themselves.
        /// </summary>
        private string balanceAmountValue;

        private string principalYearToDateValue;

        private string principalLoanToDateValue;

        private string dateAsOfValue;
        #endregion // Fields

        #region Constructors
        /// <summary>
        /// Every field starts null, so a new instance writes only the empty wrapper.
        /// </summary>
        public PrincipalBalanceType()
        {
        }

        internal PrincipalBalanceType(XmlNode input)
        {
            // Unknown children are skipped. A tag that repeats overwrites the earlier value, so
            // the last occurrence wins.
            foreach (XmlNode node in input.ChildNodes)
            {
                if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_PRINCIPALBALANCETYPE_BALAMT))
                {
                    // InnerText is stored as is, with no trimming, so surrounding whitespace
                    // inside the element becomes part of the value.
                    this.balanceAmountValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_PRINCIPALBALANCETYPE_PRINYTD))
                {
                    this.principalYearToDateValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_PRINCIPALBALANCETYPE_PRINLTD))
                {
                    this.principalLoanToDateValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_PRINCIPALBALANCETYPE_ASOFDATE))
                {
                    this.dateAsOfValue = node.InnerText;
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public string BalanceAmount
        {
            set
            {
                this.balanceAmountValue = value;
            }
            get
            {
                return this.balanceAmountValue;
            }
        }

        public string PrincipalYearToDate
        {
            set
            {
                this.principalYearToDateValue = value;
            }
            get
            {
                return this.principalYearToDateValue;
            }
        }

        public string PrincipalLoanToDate
        {
            set
            {
                this.principalLoanToDateValue = value;
            }
            get
            {
                return this.principalLoanToDateValue;
            }
        }

        /// <summary>
        /// No date format is enforced. Whatever string is assigned is written back unchanged.
        /// </summary>
        public string DateAsOf
        {
            set
            {
                this.dateAsOfValue = value;
            }
            get
            {
                return this.dateAsOfValue;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        /// <summary>
        /// Opens tagName, writes each non-null field in the order balance, year-to-date,
        /// loan-to-date, as-of date, and then closes it. All-null input still yields an empty
        /// wrapper element.
        /// </summary>
        internal void WriteBalance(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            if (this.balanceAmountValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_PRINCIPALBALANCETYPE_BALAMT, this.balanceAmountValue);
            }
            if (this.principalYearToDateValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_PRINCIPALBALANCETYPE_PRINYTD, this.principalYearToDateValue);
            }
            if (this.principalLoanToDateValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_PRINCIPALBALANCETYPE_PRINLTD, this.principalLoanToDateValue);
            }
            if (this.dateAsOfValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_PRINCIPALBALANCETYPE_ASOFDATE, this.dateAsOfValue);
            }

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
