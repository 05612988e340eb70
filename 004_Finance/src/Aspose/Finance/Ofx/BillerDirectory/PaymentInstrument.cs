/*
 * Holds one payment method a biller accepts, as an enum type plus an optional brand string, and
 * converts it to and from XML.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.BillerDirectory
{
    public class PaymentInstrument
    {
        public PaymentInstrument() { }

        internal PaymentInstrument(XmlNode xmlNode)
        {
            foreach (XmlNode childXmlNode in xmlNode.ChildNodes)
            {
                if (childXmlNode.LocalName.Equals(nameof(PaymentInstrumentType)))
                {
                    // Enum.Parse is case-sensitive here and throws ArgumentException when the text
                    // names no member, which stops parsing of the whole enclosing object; a
                    // numeric string is accepted as the underlying value.
                    PaymentInstrumentType = (PaymentInstrumentEnum)Enum.Parse(typeof(PaymentInstrumentEnum), childXmlNode.InnerText);
                }
                else if (childXmlNode.LocalName.Equals(nameof(Brand)))
                {
                    Brand = childXmlNode.InnerText;
                }
            }
        }
        public PaymentInstrumentEnum PaymentInstrumentType { get; set; }
        public string Brand { get; set; }
        internal void WritePaymentInstrument(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            // Always written, even if never set, in which case it holds the enum's zero value.
            writer.WriteElementString(nameof(PaymentInstrumentType), Enum.GetName(typeof(PaymentInstrumentEnum), PaymentInstrumentType));
            if (Brand != null)
            {
                writer.WriteElementString(nameof(Brand), Brand);
            }
            writer.WriteEndElement();
        }
    }
}
