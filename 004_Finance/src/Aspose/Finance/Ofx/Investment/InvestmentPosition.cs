using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// This class represents the aggregate for the Investment Position for bank
    /// </summary>
    public class InvestmentPosition
    {
        /// <summary>
        /// Only the three reference fields, the strings and the 401(k) source are optional; the two
        /// enums below are always written.
        /// </summary>
        SecurityId securityId;
        /// <summary>
        /// Has no specified flag, so WritePosition emits the enum's default member when this was
        /// never set or read.
        /// </summary>
        SubAccountEnum heldinAccount;
        PositionTypeEnum positionType;
        string units;
        string unitPrice;
        string marketValue;
        string averageCostBasis;
        string datePriceAsOf;
        Currency currency;
        string memo;
        Investment401kSourceEnum investment401kSource;
        /// <summary>
        /// The flag alone decides whether the 401(k) source is written, since the enum default
        /// cannot mean absent.
        /// </summary>
        bool investment401kSourceSpecified;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public InvestmentPosition()
        {
        }

        internal InvestmentPosition(XmlNode src)
        {
            // Unknown children are skipped; a repeated element overwrites the earlier one.
            foreach (XmlNode node in src.ChildNodes)
            {
                if (node.LocalName.Equals(StringTable2.FromNumber(1901585022)))
                {
                    securityId = new SecurityId(node);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587415)))
                {
                    // Enum.Parse throws on text that names no member, failing the whole position.
                    heldinAccount = (SubAccountEnum)System.Enum.Parse(typeof(SubAccountEnum), node.InnerText);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587398)))
                {
                    positionType = (PositionTypeEnum)System.Enum.Parse(typeof(PositionTypeEnum), node.InnerText);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901584922)))
                {
                    units = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587840)))
                {
                    unitPrice = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587444)))
                {
                    marketValue = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587427)))
                {
                    averageCostBasis = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587348)))
                {
                    datePriceAsOf = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901579243)))
                {
                    currency = new Currency(node);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901589158)))
                {
                    memo = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901588470)))
                {
                    investment401kSource = (Investment401kSourceEnum)System.Enum.Parse(typeof(Investment401kSourceEnum), node.InnerText);
                    // Set only after a successful parse.
                    investment401kSourceSpecified = true;
                }
            }
        }
        /// <summary>
        /// Security Id Aggregate
        /// </summary>
        public SecurityId SecurityId
        {
            get { return securityId; }
            set { securityId = value; }
        }
        /// <summary>
        /// Held in account defines the type of investment account being managed.
        /// </summary>
        public SubAccountEnum HeldinAccount
        {
            get { return heldinAccount; }
            set { heldinAccount = value; }
        }
        /// <summary>
        /// Position type describes the type of investment position.
        /// </summary>

        public PositionTypeEnum PositionType
        {
            get { return positionType; }
            set { positionType = value; }
        }
        /// <summary>
        /// Units represent the number of securities held in the account.
        /// </summary>
        public string Units
        {
            get { return units; }
            set { units = value; }
        }
        /// <summary>
        /// Unit Price represents the per share or per unit cost of the holding at the time the statement was closed.
        /// </summary>
        public string UnitPrice
        {
            get { return unitPrice; }
            set { unitPrice = value; }
        }
        /// <summary>
        /// Market Value represents the market value of a number of the securities held at the time the statement was closed
        /// </summary>
        public string MarketValue
        {
            get { return marketValue; }
            set { marketValue = value; }
        }
        /// <summary>
        /// Average Cost Basis is the average cost basis per share or per unit cost of the holding at the time the statement was closed.
        /// </summary>
        public string AverageCostBasis
        {
            get { return averageCostBasis; }
            set { averageCostBasis = value; }
        }
        /// <summary>
        /// Date that the price of the security in Unit Price applies. 
		/// Note: It is important to remember not to mistake this date as representing the relevance of MarketValue, Average Cost Basis, or other values. 
        /// </summary>
        public string DatePriceAsOf
        {
            get { return datePriceAsOf; }
            set { datePriceAsOf = value; }
        }
        /// <summary>
        /// Currency represents the currency denomination of the position.
        /// </summary>
        public Currency Currency
        {
            get { return currency; }
            set { currency = value; }
        }
        /// <summary>
        /// Additional memo about the position.
        /// </summary>
        public string Memo
        {
            get { return memo; }
            set { memo = value; }
        }
        /// <summary>
        /// Investment 401KSource represents the source of invest account.
        /// </summary>
        public Investment401kSourceEnum Investment401kSource
        {
            get { return investment401kSource; }
            // Any assignment marks the value as specified, with no way to unset it through this
            // property.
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
        internal void WritePosition(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            if (securityId != null)
                securityId.WriteSecurityId(writer, StringTable2.FromNumber(1901585022));
            // Always written, as is the position type below; an undefined enum value gives a null
            // name and an empty element.
            writer.WriteElementString(StringTable2.FromNumber(1901587415), System.Enum.GetName(typeof(SubAccountEnum), heldinAccount));
            writer.WriteElementString(StringTable2.FromNumber(1901587398), System.Enum.GetName(typeof(PositionTypeEnum), positionType));
            if (units != null)
                writer.WriteElementString(StringTable2.FromNumber(1901584922), units);
            if (unitPrice != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587840), unitPrice);
            if (marketValue != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587444), marketValue);
            if (averageCostBasis != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587427), averageCostBasis);
            if (datePriceAsOf != null)
                writer.WriteElementString(StringTable2.FromNumber(1901587348), datePriceAsOf);
            if (currency != null)
                currency.WriteCurrencyXml(writer, StringTable2.FromNumber(1901579243));
            if (memo != null)
                writer.WriteElementString(StringTable2.FromNumber(1901589158), memo);
            // Gated on the flag rather than the value, so an unset source is left out of the
            // output.
            if (investment401kSourceSpecified)
                writer.WriteElementString(StringTable2.FromNumber(1901588470), System.Enum.GetName(typeof(Investment401kSourceEnum), investment401kSource));
            writer.WriteEndElement();
        }
    }
}
