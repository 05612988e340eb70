/*
 * Models a wire synchronization response: an account, an optional extension and any number of wire
 * transaction responses, on top of the sync fields the base class reads and writes. Parsing hands
 * the node to the base constructor and then collects the three tags known here. Saving opens the
 * element, writes the base fields, and then writes account, extension and each transaction
 * response in that order. The response list is created on demand by its getter.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.WireTransfer
{
    /// <summary>
    /// Represents <code>WireSyncResponse</code> OFX element.
    /// </summary>
    public class WireSyncResponse : AbstractSyncResponse
    {
        private BankAccount _accountFrom;
        private OfxExtensionType _ofxExtension;
        private List<WireTransactionResponse> _wireTransactionRresponses;

        public WireSyncResponse() { }

        /// <summary>
        /// The base class parses the same node before this loop, which ignores every child other
        /// than the three tags below.
        /// </summary>
        internal WireSyncResponse(XmlNode node) : base(node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(OfxTags.BankAccountFrom))
                {
                    _accountFrom = new BankAccount(child);
                }
                else if (child.LocalName.Equals(OfxTags.OfxExtension))
                {
                    _ofxExtension = new OfxExtensionType(child);
                }
                else if (child.LocalName.Equals(OfxTags.WireTransactionResponse))
                {
                    // Appending through the property creates the list on the first matching child,
                    // and repeated children are all kept in the order read.
                    WireTransactionResponses.Add(new WireTransactionResponse(child));
                }
            }
        }


        /// <summary>
        /// Returns information that identifies an account at a financial institution. The required elements of <code>BankAccount</code> are dependent upon the message set.
        /// </summary>
        public BankAccount BankAccountFrom
        {
            get { return _accountFrom; }
            set { _accountFrom = value; }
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
        /// Returns the list of <code>WireTransactionResponse</code> elements.
        /// </summary>
        public List<WireTransactionResponse> WireTransactionResponses
        {
            get
            {
                // Both a never-set field and one set to null come back as a fresh empty list, so
                // callers can add to it without a null check.
                if (_wireTransactionRresponses == null)
                {
                    _wireTransactionRresponses = new List<WireTransactionResponse>();
                }
                return _wireTransactionRresponses;
            }
            set
            {
                _wireTransactionRresponses = value;
            }
        }

        internal void SaveOfxXml(XmlTextWriter xw, string tagName)
        {
            xw.WriteStartElement(tagName);

            // The base writes its fields immediately after the start tag, so they precede the
            // account and the transaction responses.
            WriteXml(xw);

            if (_accountFrom != null)
            {
                _accountFrom.WriteXmlElement(xw, OfxTags.BankAccountFrom);
            }
            if (_ofxExtension != null)
            {
                _ofxExtension.SerializeExtension(xw, OfxTags.OfxExtension);
            }
            // The field is checked directly so saving does not create a list; null and empty both
            // leave out the transaction responses.
            if (_wireTransactionRresponses != null && _wireTransactionRresponses.Count > 0)
            {
                foreach (WireTransactionResponse item in _wireTransactionRresponses)
                {
                    item.SaveOfxXml(xw, OfxTags.WireTransactionResponse);
                }
            }

            xw.WriteEndElement();
        }

    }
}
