/*
 * Holds a request for credit card statement closings: the account, an optional date range and
 * whether to include a statement image. It reads these from XML and writes them back.
 * IncludeStatementImage is paired with a flag so that it is written only if it was parsed or
 * assigned, which lets an absent element stay absent.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.CreditCard
{
    public class CreditCardStatementEndRequest
    {
        private bool _includeStatementImage;
        /// <summary>
        /// Raised by the setter on any assignment, false included, and never cleared.
        /// </summary>
        private bool _IncludeStatementImageIsSet;

        public CreditCardStatementEndRequest() { }

        internal CreditCardStatementEndRequest(XmlNode xmlNode)
        {
            foreach (XmlNode childXmlNode in xmlNode.ChildNodes)
            {
                if (childXmlNode.LocalName.Equals(nameof(CreditCardAccountFrom)))
                {
                    CreditCardAccountFrom = new CreditCardAccount(childXmlNode);
                }
                else if (childXmlNode.LocalName.Equals(nameof(StartDate)))
                {
                    // Dates are kept as raw text with no parsing or range check, so an end date
                    // before the start date passes through unchanged.
                    StartDate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(EndDate)))
                {
                    EndDate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(IncludeStatementImage)))
                {
                    IncludeStatementImage = InvariantFormatter.ParseBoolean(childXmlNode.InnerText);
                    _IncludeStatementImageIsSet = true;
                }
            }
        }
        public CreditCardAccount CreditCardAccountFrom { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public bool IncludeStatementImage { get { return _includeStatementImage; } set { _includeStatementImage = value; _IncludeStatementImageIsSet = true; } }
        internal void WriteCreditCardStatementEndRequest(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            if (CreditCardAccountFrom != null)
            {
                // The account writes itself under the name CreditCardAccountFrom, the same name
                // the constructor reads it back from.
                CreditCardAccountFrom.CreditCardAccountNode(writer, nameof(CreditCardAccountFrom));
            }
            if (StartDate != null)
            {
                writer.WriteElementString(nameof(StartDate), StartDate);
            }
            if (EndDate != null)
            {
                writer.WriteElementString(nameof(EndDate), EndDate);
            }
            // Tests the flag, not the value, so an explicit false is still emitted and a never-set
            // value is left out.
            if (_IncludeStatementImageIsSet)
            {
                writer.WriteElementString(nameof(IncludeStatementImage), InvariantFormatter.ToInvariantString(IncludeStatementImage));
            }
            writer.WriteEndElement();
        }
    }
}
