/*
 * Wraps a single wire operation inside a transaction request: either a new wire request or a
 * cancellation, held as AbstractWireRequest. Parsing chooses the concrete class from the child
 * tag, and saving chooses the tag from the concrete class, after the base writes its shared fields
 * and the optional extension.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.WireTransfer
{
    /// <summary>
    /// Represents <code>WireTransactionRequest</code> OFX element.
    /// </summary>
    public class WireTransactionRequest : AbstractTransactionRequest
    {
        private OfxExtensionType _ofxExtension;
        private AbstractWireRequest _wireRequest;

        public WireTransactionRequest() {}

        internal WireTransactionRequest(XmlNode node) : base(node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(OfxTags.OfxExtension))
                {
                    _ofxExtension = new OfxExtensionType(child);
                }
                else if (child.LocalName.Equals(OfxTags.WireRequest))
                {
                    _wireRequest = new WireRequest(child);
                }
                else if (child.LocalName.Equals(OfxTags.WireCancelationRequest))
                {
                    // Both tags fill the same field, so if a node holds a wire request and a
                    // cancellation, whichever comes later replaces the other.
                    _wireRequest = new WireCancellationRequest(child);
                }
            }
        }


        /// <summary>
        /// Returns the <code>OfxExtension</code> element.
        /// May return <see langword="null" />.
        /// </summary>
        public OfxExtensionType OfxExtension
        {
            get { return _ofxExtension; }
            set { _ofxExtension = value; }
        }


        /// <summary>
        /// Returns the <code>AbstractWireRequest</code> element.
        /// May return <see langword="null" />.
        /// </summary>
        public AbstractWireRequest Request
        {
            get { return _wireRequest; }
            set { _wireRequest = value; }
        }


        internal void SaveOfxXml(XmlTextWriter xw, string tagName)
        {
            xw.WriteStartElement(tagName);

            // Base transaction fields go right after the start tag and before the extension.
            WriteXml(xw);

            if (_ofxExtension != null)
            {
                _ofxExtension.SerializeExtension(xw, OfxTags.OfxExtension);
            }
            if (_wireRequest != null)
            {
                // The runtime type picks the writer: WireRequest is saved under the wire request
                // tag and WireCancellationRequest under the cancellation tag; any other subclass
                // writes nothing here, leaving only base fields and the extension.
                if (_wireRequest is WireRequest)
                {
                    (_wireRequest as WireRequest).SaveOfxXml(xw, OfxTags.WireRequest);
                }
                else if (_wireRequest is WireCancellationRequest)
                {
                    (_wireRequest as WireCancellationRequest).WriteCancellationRequestXml(xw, OfxTags.WireCancelationRequest);
                }
            }

            xw.WriteEndElement();
        }

    }
}
