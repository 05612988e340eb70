using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// This class represents the aggregate for the response of invest Mail for bank
    /// </summary>
    public class InvestmentMailResponse
    {
        /// <summary>
        /// Same shape as InvestmentMailRequest: both children are optional and omitted from output
        /// when null.
        /// </summary>
        InvestmentAccount investmentAccountFrom;

        Mail mail;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public InvestmentMailResponse()
        {
        }
        /// <summary>
        /// Internal Constructor
        /// </summary>
        /// <param name="src">Xml Node read</param>

        internal InvestmentMailResponse(XmlNode src)
        {
            // Unknown children are ignored; a repeated child replaces the earlier one.
            foreach (XmlNode node in src.ChildNodes)
            {
                if (node.LocalName.Equals(StringTable2.FromNumber(1901587757)))
                {
                    investmentAccountFrom = new InvestmentAccount(node);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901579196)))
                {
                    mail = new Mail(node);
                }
            }

        }
        /// <summary>
        /// Investment Account From Aggregate
        /// </summary>
        public InvestmentAccount InvestmentAccountFrom
        {
            get { return investmentAccountFrom; }
            set { investmentAccountFrom = value; }
        }
        /// <summary>
        /// Mail Aggregate
        /// </summary>
        public Mail Mail
        {
            get { return mail; }
            set { mail = value; }
        }
        /// <summary>
        /// Internal method to write object to xml
        /// </summary>
        /// <param name="writer">Xml StreamWriter</param>
        /// <param name="elementName">Element Name</param>
        internal void WriteMailResponse(XmlTextWriter writer, string elementName)
        {
            // The wrapper element is always written, even if both children are null.
            writer.WriteStartElement(elementName);
            if (investmentAccountFrom != null)
                investmentAccountFrom.WriteXml(writer, StringTable2.FromNumber(1901587757));
            if (mail != null)
                mail.SerializeMail(writer, StringTable2.FromNumber(1901579196));
            writer.WriteEndElement();
        }
    }
}
