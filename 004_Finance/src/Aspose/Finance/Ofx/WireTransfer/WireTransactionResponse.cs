/*
 * Wraps one wire reply inside a transaction response, either a wire response or a cancellation
 * response, stored as AbstractWireResponse. The XmlNode constructor picks the concrete class from
 * the child's tag, and SaveOfxXml picks the tag from the concrete class, after the base fields and
 * the optional extension.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.WireTransfer
{
    /// <summary>
    /// Represents <code>WireTransactionResponse</code> OFX element.
    /// </summary>
    public class WireTransactionResponse : AbstractTransactionResponse
    {
        private OfxExtensionType _ofxExtension;
        private AbstractWireResponse _wireResponse;

        public WireTransactionResponse() {}

        internal WireTransactionResponse(XmlNode node) : base(node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(OfxTags.OfxExtension))
                {
                    _ofxExtension = new OfxExtensionType(child);
                }
                else if (child.LocalName.Equals(OfxTags.WireResponse))
                {
                    _wireResponse = new WireResponse(child);
                }
                else if (child.LocalName.Equals(OfxTags.WireCancelationResponse))
                {
                    // The two tags share one field, so when both appear the one read last is kept.
                    _wireResponse = new WireCancellationResponse(child);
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
        /// Returns the <code>AbstractWireResponse</code> element.
        /// May return <see langword="null" />.
        /// </summary>
        public AbstractWireResponse Response
        {
            get { return _wireResponse; }
            set { _wireResponse = value; }
        }

        internal void SaveOfxXml(XmlTextWriter xw, string tagName)
        {
            xw.WriteStartElement(tagName);

            // Shared transaction fields are written first, directly after the start tag.
            WriteXml(xw);

            if (_ofxExtension != null)
            {
                _ofxExtension.SerializeExtension(xw, OfxTags.OfxExtension);
            }
            if (_wireResponse != null)
            {
                // Dispatch is on the stored object's runtime type: WireResponse and
                // WireCancellationResponse each use their own writer and tag, and a response of
                // any other subclass adds nothing inside the wrapper.
                if (_wireResponse is WireResponse)
                {
                    (_wireResponse as WireResponse).SaveOfxXml(xw, OfxTags.WireResponse);
                }
                else if (_wireResponse is WireCancellationResponse)
                {
                    (_wireResponse as WireCancellationResponse).WriteCancellationResponseXml(xw, OfxTags.WireCancelationResponse);
                }
            }

            xw.WriteEndElement();
        }

    }
}
