using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// This class represents the aggregate for the request of invest buy
    /// </summary>

    public class InvestmentBuy : AbstractInvestmentTransaction
    {
        /// <summary>
        /// Held by reference; both the parser and WriteBuy treat null as an absent element, so a
        /// null here is never written.
        /// </summary>
        SecurityId security;

        /// <summary>
        /// Amounts are kept as the raw element text and are never parsed, so their format and
        /// precision pass through unchanged between read and write.
        /// </summary>
        string units;

        string unitPrice;

        string markup;

        string commission;

        string taxes;

        string fees;

        string load;

        string total;

        Currency currency;

        Currency originalCurrency;

        /// <summary>
        /// Unlike the string fields, the two sub-account enums have no specified flag, so WriteBuy
        /// always writes them, falling back to the enum's default member when never set or read.
        /// </summary>
        SubAccountEnum subAccountSecurity;

        SubAccountEnum subAccountFund;

        string loanId;

        string loanPrincipal;

        string loanInterest;

        /// <summary>
        /// Paired with investment401kSourceSpecified because an enum cannot be null; the flag alone
        /// decides whether the element is written.
        /// </summary>
        Investment401kSourceEnum investment401kSource;

        bool investment401kSourceSpecified;

        string payrollDate;

        /// <summary>
        /// Same pattern as the 401(k) source: false is a real value, so presence is tracked by
        /// priorYearContributionSpecified.
        /// </summary>
        bool priorYearContribution;

        bool priorYearContributionSpecified;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public InvestmentBuy()
        {
        }
        /// <summary>
        /// Internal Constructor
        /// </summary>
        /// <param name="src">Xml Node read</param>

        internal InvestmentBuy(XmlNode src) : base(src)
        {
            // Child elements are matched by local name, in any order; unknown names are ignored,
            // and a repeated element overwrites the earlier value, so the last one wins.
            foreach (XmlNode node in src.ChildNodes)
            {
                if (node.LocalName.Equals(StringTable2.FromNumber(1901585022)))
                {
                    security = new SecurityId(node);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901584922)))
                {
                    units = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587840)))
                {
                    unitPrice = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587888)))
                {
                    markup = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587903)))
                {
                    commission = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587886)))
                {
                    taxes = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587802)))
                {
                    fees = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587783)))
                {
                    load = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901584508)))
                {
                    total = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901579243)))
                {
                    currency = new Currency(node);
                }
                else if(node.LocalName.Equals(StringTable2.FromNumber(1901578664)))
                {
                    originalCurrency = new Currency(node);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901584902)))
                {
                    // Enum.Parse is case-sensitive here and throws on text that names no
                    // SubAccountEnum member, which aborts the whole read of this aggregate.
                    subAccountSecurity = (SubAccountEnum)System.Enum.Parse(typeof(SubAccountEnum), node.InnerText);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901588304)))
                {
                    subAccountFund = (SubAccountEnum)System.Enum.Parse(typeof(SubAccountEnum), node.InnerText);
                }

                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587824)))
                {
                    loanId = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587839)))
                {
                    loanPrincipal = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587731)))
                {
                    loanInterest = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901588470)))
                {
                    investment401kSource = (Investment401kSourceEnum)System.Enum.Parse(typeof(Investment401kSourceEnum), node.InnerText);
                    // Set only after Parse succeeds, so a failed parse never leaves the flag
                    // claiming a value.
                    investment401kSourceSpecified = true;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587716)))
                {
                    payrollDate = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587764)))
                {
                    // Marks the value as present even when it parses as false, so a
                    // read-then-write round trip keeps an explicit false.
                    priorYearContribution = InvariantFormatter.ParseBoolean(node.InnerText);
                    priorYearContributionSpecified = true;
                }
            }
        }
        /// <summary>
        /// Security is the security purchased.
        /// </summary>
        public SecurityId SecurityId
        {
            get { return security; }
            set { security = value; }
        }
        /// <summary>
        /// Units are the number of units of the security to buy.
        /// </summary>
        public string Units
        {
            get { return units; }
            set { units = value; }
        }

        /// <summary>
        /// UnitPrice represents the price to purchase one share/unit.
        /// </summary>
        public string UnitPrice
        {
            get { return unitPrice; }
            set { unitPrice = value; }
        }

        /// <summary>
        /// Markup is the markup or markdown is the difference between 
        /// the price for the client and the price that the ISC (MSN Money or Quicken) got for the security.
        /// </summary>
        public string Markup
        {
            get { return markup; }
            set { markup = value; }
        }

        /// <summary>
        /// Commission is a fee charged by an investment representative for the execution/Detail of his/her service, usually stated as a % of his/her client's overall investment..
        /// </summary>
        public string Commission
        {
            get { return commission; }
            set { commission = value; }
        }

        /// <summary>
        /// Taxes represents assessed levies imposed by a governmental entity (Federal, State or local) on income, property, transactions, and/or activities for the privilege of maintaining an investment.
        /// </summary>
        public string Taxes
        {
            get { return taxes; }
            set { taxes = value; }
        }

        /// <summary>
        /// Fees is a defined charge for a service or activity.
        /// </summary>
        public string Fees
        {
            get { return fees; }
            set { fees = value; }
        }

        /// <summary>
        /// Load is the commission paid to the broker to purchase a mutual fund.
        /// </summary>
        public string Load
        {
            get { return load; }
            set { load = value; }
        }

        /// <summary>
        /// Total represents the total transaction amount, factoring in markup, commission, taxes, load, fees, etc.
        /// </summary>
        public string Total
        {
            get { return total; }
            set { total = value; }
        }

        /// <summary>
        /// Currency represents the currency symbol of the transaction total.
        /// </summary>
        public Currency Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        /// <summary>
        /// Original currency is the currency in which the fund is denominated. Only used if different than the original currency.
        /// </summary>
        public Currency OriginCurrency
        {
            get { return originalCurrency; }
            set { originalCurrency = value; }
        }

        /// <summary>
        /// Sub Account Security defines the type of investment account being managed.
        /// </summary>
        public SubAccountEnum SubAccountSecurity
        {
            get { return subAccountSecurity; }
            set { subAccountSecurity = value; }
        }

        /// <summary>
        /// Sub Account Fund defines the type of investment account being managed.
        /// </summary>
        public SubAccountEnum SubAccountFund
        {
            get { return subAccountFund; }
            set { subAccountFund = value; }
        }

        /// <summary>
        /// Loan IDis an internal ID for transactions that represent a loan payment.
        /// </summary>
        public string LoanId
        {
            get { return loanId; }
            set { loanId = value; }
        }

        /// <summary>
        /// Loan Principal represents the principal that is part of a loan payment.
        /// </summary>
        public string LoanPrincipal
        {
            get { return loanPrincipal; }
            set { loanPrincipal = value; }
        }

        /// <summary>
        /// Loan Interest represents the interest that is part of a loan payment.
        /// </summary>

        public string LoanInterest
        {
            get { return loanInterest; }
            set { loanInterest = value; }
        }

        /// <summary>
        /// Investment 401KSource represents the source of invest account.
        /// </summary>
        public Investment401kSourceEnum Investment401kSource
        {
            get { return investment401kSource; }
            // Assigning any value, including the enum default, marks it as specified; there is no
            // way to clear it back to unwritten through this property.
            set
            {
                investment401kSource = value;
                investment401kSourceSpecified = true;
            }
        }

        /// <summary>
        /// Payroll Date indicates the date the employer deducted the amount from the employee paycheck.
        /// </summary>
        public string PayrollDate
        {
            get { return payrollDate; }
            set { payrollDate = value; }
        }

        /// <summary>
        /// Prior year contribution indicates that a 401(k) contribution should be recorded for 
        /// a prior fiscal year on that year's tax return.
        /// </summary>
        public bool PriorYearContribution
        {
            get { return priorYearContribution; }
            // Setting false still marks the element for output, so writing an explicit false
            // differs from never setting it.
            set
            {
                priorYearContribution = value;
                priorYearContributionSpecified = true;
            }
        }
        /// <summary>
        /// Internal method to write object to xml
        /// </summary>
        /// <param name="writer">Xml StreamWriter</param>
        /// <param name="elementName">Element Name</param>
        internal void WriteBuy(XmlTextWriter writer, string elementName)
        {
            // Elements are written in a fixed order, independent of the order they were read in.
            writer.WriteStartElement(elementName);
            // Unlike WriteExpense, this does not call WriteInvestmentTransaction, so base-class
            // fields read by the base constructor are not written back here.
            if (security != null)
                security.WriteSecurityId(writer, StringTable2.FromNumber(1901585022));
            if (units != null)
                writer.WriteElementString(StringTable2.FromNumber(1901584922), units);
            if (unitPrice != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587840), unitPrice);
            if (markup != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587888), markup);
            if (commission != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587903), commission);
            if (taxes != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587886), taxes);
            if (fees != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587802), fees);
            if (load != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587783), load);
            if (total != null)
                writer.WriteElementString(StringTable2.FromNumber(1901584508), total);
            if (currency != null)
                currency.WriteCurrencyXml(writer, StringTable2.FromNumber(1901579243));
            if (originalCurrency != null)
                originalCurrency.WriteCurrencyXml(writer, StringTable2.FromNumber(1901578664));
            // Written unconditionally; Enum.GetName returns null for a value that is not a defined
            // member, and WriteElementString then writes an empty element.
            writer.WriteElementString(StringTable2.FromNumber(1901584902), System.Enum.GetName(typeof(SubAccountEnum), subAccountSecurity));
            writer.WriteElementString(StringTable2.FromNumber(1901588304), System.Enum.GetName(typeof(SubAccountEnum), subAccountFund));
            if (loanId != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587824), loanId);
            if (loanPrincipal != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587839), loanPrincipal);
            if (loanInterest != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587731), loanInterest);
            // Gated on the flag, not the value, because the enum default is indistinguishable from
            // an unset field.
            if (investment401kSourceSpecified)
                writer.WriteElementString(StringTable2.FromNumber(1901588470), System.Enum.GetName(typeof(Investment401kSourceEnum), investment401kSource));
            if (payrollDate != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587716), payrollDate);
            if (priorYearContributionSpecified)
                writer.WriteElementString(StringTable2.FromNumber(1901587764), InvariantFormatter.ToInvariantString(priorYearContribution));

            writer.WriteEndElement();
        }
    }
}
