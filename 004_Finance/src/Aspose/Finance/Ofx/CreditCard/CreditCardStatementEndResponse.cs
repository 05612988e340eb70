/*
 * Holds the closings returned for one credit card account together with their currency, and reads
 * them from and writes them to XML. CreditCardClosing elements sit directly under the response
 * element with no wrapper and are appended in document order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx.CreditCard
{
    public class CreditCardStatementEndResponse
    {
        private List<CreditCardClosing> _creditCardClosings;

        public CreditCardStatementEndResponse() { }

        internal CreditCardStatementEndResponse(XmlNode xmlNode)
        {
            foreach (XmlNode childXmlNode in xmlNode.ChildNodes)
            {
                if (childXmlNode.LocalName.Equals(nameof(Currency)))
                {
                    // Enum.Parse is case-sensitive and throws ArgumentException for text that
                    // names no member; a numeric string is accepted as the underlying value.
                    Currency = (CurrencyEnum)Enum.Parse(typeof(CurrencyEnum), childXmlNode.InnerText);
                }
                else if (childXmlNode.LocalName.Equals(nameof(CreditCardAccount)))
                {
                    CreditCardAccount = new CreditCardAccount(childXmlNode);
                }
                else if (childXmlNode.LocalName.Equals(nameof(CreditCardClosing)))
                {
                    CreditCardClosings.Add(new CreditCardClosing(childXmlNode));
                }
            }
        }
        /// <summary>
        /// Defaults to USD, so a node without a Currency child parses as USD, and a fresh instance
        /// writes USD.
        /// </summary>
        public CurrencyEnum Currency { get; set; } = CurrencyEnum.USD;
        public CreditCardAccount CreditCardAccount { get; set; }
        /// <summary>
        /// Lazily created, so the getter never returns null and the constructor can append to it
        /// directly.
        /// </summary>
        public List<CreditCardClosing> CreditCardClosings { get { if (_creditCardClosings == null) { _creditCardClosings = new List<CreditCardClosing>(); } return _creditCardClosings; } set { _creditCardClosings = value; } }
        internal void WriteCreditCardStatementEndResponse(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            // Always written, with the member name from Enum.GetName; that call returns null for a
            // numeric value that matches no member.
            writer.WriteElementString(nameof(Currency), Enum.GetName(typeof(CurrencyEnum), Currency));
            if (CreditCardAccount != null)
            {
                CreditCardAccount.CreditCardAccountNode(writer, nameof(CreditCardAccount));
            }
            if (CreditCardClosings != null && CreditCardClosings.Count > 0)
            {
                foreach (var item in CreditCardClosings)
                {
                    item.WriteCreditCardClosing(writer, nameof(CreditCardClosing));
                }
            }
            writer.WriteEndElement();
        }
    }
}
