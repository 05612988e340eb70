using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// This class represents the message transaction response for investment mail
    /// </summary>

    public class InvestmentMailTransactionResponse : AbstractTransactionResponse
    {
        OfxExtensionType ofxExtension;

        InvestmentMailResponse investmentMailResponse;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public InvestmentMailTransactionResponse()
        {
        }
        /// <summary>
        /// Internal Constructor
        /// </summary>
        /// <param name="src">Xml Node read</param>
        internal InvestmentMailTransactionResponse(XmlNode src) : base(src)
        {
            // Runs after the base constructor has read the same node; only the extension and the
            // mail response are picked up here.
            foreach (XmlNode node in src.ChildNodes)
            {
                if (node.LocalName.Equals(StringTable2.FromNumber(1901579079)))
                {
                    ofxExtension = new OfxExtensionType(node);
                }

                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587605)))
                {
                    investmentMailResponse = new InvestmentMailResponse(node);
                }

            }
        }
        /// <summary>
        /// OFX extension aggregate
        /// </summary>
        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }
        /// <summary>
        /// Investment mail response
        /// </summary>
        public InvestmentMailResponse InvestmentMailResponse
        {
            get { return investmentMailResponse; }
            set { investmentMailResponse = value; }
        }
        /// <summary>
        /// Internal method to write object to xml
        /// </summary>
        /// <param name="writer">Xml StreamWriter</param>
        /// <param name="elementName">Element Name</param>
        internal void WriteMailTransactionResponse(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // Base transaction fields precede the extension and the payload in the output.
            WriteXml(writer);
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(writer, StringTable2.FromNumber(1901579079));
            // The mail response is optional; when null only the base fields and the extension are
            // written.
            if (investmentMailResponse != null)
                investmentMailResponse.WriteMailResponse(writer, StringTable2.FromNumber(1901587605));
            writer.WriteEndElement();
        }
    }
}
