/*
 * Wraps a PinChangeResponse in a transaction response. The base class reads and writes its own
 * part, and this class adds an optional extension block and the nested response. The node
 * constructor passes the node to the base first, then picks out the two extra children. The writer
 * emits the base part, the extension, then the nested response, inside one element named by the
 * caller.
 */
namespace Aspose.Finance.Ofx.Signon
{
    using System;
    using System.Xml;

    public class PinChangeTransactionResponse : AbstractTransactionResponse
    {
        private OfxExtensionType ofxExtension;

        private PinChangeResponse pinChangeResponse;

        public PinChangeTransactionResponse()
        {}

        internal PinChangeTransactionResponse(XmlNode node)
            : base(node)
        {
            // Matching is by local name only and in any order. Unknown children are skipped, and a
            // repeat replaces the earlier object.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.OfxExtension))
                {
                    ofxExtension = new OfxExtensionType(item);
                }
                else if (item.LocalName.Equals(NameTable.PinChangeResponse))
                {
                    pinChangeResponse = new PinChangeResponse(item);
                }
            }
        }

        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }

        public PinChangeResponse PinChangeResponse
        {
            get { return pinChangeResponse; }
            set { pinChangeResponse = value; }
        }

        /// <summary>
        /// The order base part, extension, response is fixed here, and null parts are simply not
        /// written.
        /// </summary>
        internal void WritePinChangeTransactionResponse(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);
            base.WriteXml(writer);
            
            if (ofxExtension != null)
            {
                ofxExtension.SerializeExtension(writer, NameTable.OfxExtension);
            }

            if (pinChangeResponse != null)
            {
                pinChangeResponse.WritePinChangeResponse(writer, NameTable.PinChangeResponse);
            }
            writer.WriteEndElement();
        }
    }
}
