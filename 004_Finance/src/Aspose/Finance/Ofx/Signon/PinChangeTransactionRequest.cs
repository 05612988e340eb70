/*
 * Wraps a PIN change request in a transaction request. The base class handles its own fields,
 * while this class adds an optional extension block and the nested PinChangeRequest. Parsing runs
 * the base constructor on the node first, then scans the same children for the two extra parts.
 * Writing emits the base part, the extension, then the nested request, all within one element
 * whose name the caller passes.
 */
namespace Aspose.Finance.Ofx.Signon
{
    using System;
    using System.Xml;

    public class PinChangeTransactionRequest : AbstractTransactionRequest
    {
        private OfxExtensionType ofxExtension;

        private PinChangeRequest pinChangeRequest;

        public PinChangeTransactionRequest()
        {}

        internal PinChangeTransactionRequest(XmlNode node)
            : base(node)
        {
            // The base constructor has already seen these children. Here only the extension and
            // request names matter, and a repeated one replaces the object built earlier.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.OfxExtension))
                {
                    ofxExtension = new OfxExtensionType(item);
                }
                else if (item.LocalName.Equals(NameTable.PinChangeRequest))
                {
                    pinChangeRequest = new PinChangeRequest(item);
                }
            }
        }

        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }

        public PinChangeRequest PinChangeRequest
        {
            get { return pinChangeRequest; }
            set { pinChangeRequest = value; }
        }

        /// <summary>
        /// A null extension or request is left out, so an empty transaction still writes its start
        /// tag, the base part and its end tag.
        /// </summary>
        internal void WritePinChangeTransactionRequest(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);
            base.WriteXml(writer);
            
            if (ofxExtension != null)
            {
                ofxExtension.SerializeExtension(writer, NameTable.OfxExtension);
            }

            if (pinChangeRequest != null)
            {
                pinChangeRequest.WritePinChangeRequest(writer, NameTable.PinChangeRequest);
            }
            writer.WriteEndElement();
        }
    }
}
