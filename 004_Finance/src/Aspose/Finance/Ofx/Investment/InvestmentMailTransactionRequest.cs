using System.Xml;


namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// This class represents the message transaction request for investment mail
    /// </summary>
    public class InvestmentMailTransactionRequest : AbstractTransactionRequest
    {
        OfxExtensionType ofxExtension;

        InvestmentMailRequest investmentMailRequest;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public InvestmentMailTransactionRequest()
        {

        }
        /// <summary>
        /// Internal Constructor
        /// </summary>
        /// <param name="src">Xml Node read</param>

        internal InvestmentMailTransactionRequest(XmlNode src) : base(src)
        {

            // Runs after the base constructor has read the same node; only the extension and the
            // mail request are picked up here.
            foreach (XmlNode node in src.ChildNodes)
            {
                if (node.LocalName.Equals(StringTable2.FromNumber(1901579079)))
                {
                    ofxExtension = new OfxExtensionType(node);
                }

                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587685)))
                {
                    investmentMailRequest = new InvestmentMailRequest(node);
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
        /// Investment mail request
        /// </summary>
        public InvestmentMailRequest InvestmentMailRequest
        {
            get { return investmentMailRequest; }
            set { investmentMailRequest = value; }
        }
        /// <summary>
        /// Internal method to write object to xml
        /// </summary>
        /// <param name="writer">Xml StreamWriter</param>
        /// <param name="elementName">Element Name</param>
        internal void WriteMailTransactionRequest(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // Base transaction fields precede the extension and the payload in the output.
            WriteXml(writer);
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(writer, StringTable2.FromNumber(1901579079));
            // The mail request is optional; when null only the base fields and the extension are
            // written.
            if (investmentMailRequest != null)
                investmentMailRequest.WriteMailRequest(writer, StringTable2.FromNumber(1901587685));
            writer.WriteEndElement();
        }
    }
}
