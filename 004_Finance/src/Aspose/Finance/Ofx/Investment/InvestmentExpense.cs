using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// This class represents the aggregate for an investment expense
    /// </summary>
    public class InvestmentExpense : AbstractInvestmentTransaction
    {
        SecurityId security;
        string total;
        /// <summary>
        /// These two enums have no specified flag, so WriteExpense always emits them, using the
        /// default member when unset.
        /// </summary>
        SubAccountEnum subAccountSecurity;
        SubAccountEnum subAccountFund;
        Currency currency;

        Currency originalCurrency;


        Investment401kSourceEnum investment401kSource;

        /// <summary>
        /// Tracks presence of the 401(k) source, since the enum itself cannot express absence.
        /// </summary>
        bool investment401kSourceSpecified;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public InvestmentExpense()
        {

        }
        /// <summary>
        /// Internal Constructor
        /// </summary>
        /// <param name="src">Xml Node read</param>

        internal InvestmentExpense(XmlNode src) : base(src)
        {
            // Runs after the base constructor has read the same node; the base reads its own
            // fields and this loop only the expense-specific ones, ignoring any others.
            foreach (XmlNode node in src.ChildNodes)
            {
                if (node.LocalName.Equals(StringTable2.FromNumber(1901585022)))
                {
                    security = new SecurityId(node);
                }

                else if (node.LocalName.Equals(StringTable2.FromNumber(1901584508)))
                {
                    total = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901579243)))
                {
                    currency = new Currency(node);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901578664)))
                {
                    originalCurrency = new Currency(node);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901584902)))
                {
                    // Throws on text that is not an exact SubAccountEnum member name, failing the
                    // whole parse.
                    subAccountSecurity = (SubAccountEnum)System.Enum.Parse(typeof(SubAccountEnum), node.InnerText);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901588304)))
                {
                    subAccountFund = (SubAccountEnum)System.Enum.Parse(typeof(SubAccountEnum), node.InnerText);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901588470)))
                {
                    investment401kSource = (Investment401kSourceEnum)System.Enum.Parse(typeof(Investment401kSourceEnum), node.InnerText);
                    investment401kSourceSpecified = true;
                }
            }
        }

        /// <summary>
        /// Securityis the security purchased.
        /// </summary>
        public SecurityId SecurityId
        {
            get { return security; }
            set { security = value; }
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
        /// SubAccount Security defines the type of investment account being managed.
        /// </summary>
        public SubAccountEnum SubAccountSecurity
        {
            get { return subAccountSecurity; }
            set { subAccountSecurity = value; }
        }

        /// <summary>
        /// SubAccount Fund defines the type of investment account being managed.
        /// </summary>
        public SubAccountEnum SubAccountFund
        {
            get { return subAccountFund; }
            set { subAccountFund = value; }
        }				

        /// <summary>
        /// Investment 401KSource represents the source of invest account.
        /// </summary>
        public Investment401kSourceEnum Investment401kSource
        {
            get { return investment401kSource; }
            set
            {
                investment401kSource = value;
                investment401kSourceSpecified = true;
            }
        }
        /// <summary>
        /// Internal method to write object to xml
        /// </summary>
        /// <param name="writer">Xml StreamWriter</param>
        /// <param name="elementName">Element Name</param>
        internal void WriteExpense(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // Base-class fields go first, inside this element and before the expense fields;
            // moving this call changes the child order in the output.
            WriteInvestmentTransaction(writer);
            if (security != null)
                security.WriteSecurityId(writer, StringTable2.FromNumber(1901585022));
            
            if (total != null)
                writer.WriteElementString(StringTable2.FromNumber(1901584508), total);
            // The sub-accounts come before the currencies here, whereas WriteBuy writes the
            // currencies first.
            writer.WriteElementString(StringTable2.FromNumber(1901584902), System.Enum.GetName(typeof(SubAccountEnum), subAccountSecurity));
            writer.WriteElementString(StringTable2.FromNumber(1901588304), System.Enum.GetName(typeof(SubAccountEnum), subAccountFund));
            if (currency != null)
                currency.WriteCurrencyXml(writer, StringTable2.FromNumber(1901579243));
            if (originalCurrency != null)
                originalCurrency.WriteCurrencyXml(writer, StringTable2.FromNumber(1901578664));
            // Written only when read from XML or set through the property, never for a
            // default-constructed object.
            if (investment401kSourceSpecified)
                writer.WriteElementString(StringTable2.FromNumber(1901588470), System.Enum.GetName(typeof(Investment401kSourceEnum), investment401kSource));
            writer.WriteEndElement();
        }
    }
}
