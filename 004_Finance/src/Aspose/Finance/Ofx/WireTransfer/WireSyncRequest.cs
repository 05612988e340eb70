/*
 * Models a wire synchronization request that carries an account, an optional extension and a list
 * of wire transaction requests. The XmlNode constructor lets the base class read its shared sync
 * fields from the same node first, then walks the children for the three tags handled here.
 * SaveOfxXml reverses this: it opens the element, lets the base write its fields, then emits
 * account, extension and each transaction request in that fixed order. The list is created lazily
 * on first read of its property.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.WireTransfer
{
    /// <summary>
    /// Represents <code>WireSyncRequest</code> OFX element.
    /// </summary>
    public class WireSyncRequest : AbstractSyncRequest
    {
        private BankAccount _accountFrom;
        private OfxExtensionType _ofxExtension;
        private List<WireTransactionRequest> _wireTransactionRequests;

        public WireSyncRequest() { }

        /// <summary>
        /// The base constructor runs on the same node first; this loop only looks at the three tags
        /// below and passes over every other child.
        /// </summary>
        internal WireSyncRequest(XmlNode node) : base(node)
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
                else if (child.LocalName.Equals(OfxTags.WireTransactionRequest)) 
                {
                    // Goes through the property, not the field, so the list is created on the
                    // first matching child; each match appends, keeping document order.
                    WireTransactionRequests.Add(new WireTransactionRequest(child));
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
        /// Returns the list of <code>WireTransactionRequest</code> elements.
        /// </summary>
        public List<WireTransactionRequest> WireTransactionRequests
        {
            get
            {
                // A null field, including one set to null through the setter, is replaced with a
                // new empty list, so the getter never returns null.
                if (_wireTransactionRequests == null)
                {
                    _wireTransactionRequests = new List<WireTransactionRequest>();
                }
                return _wireTransactionRequests;
            }
            set
            {
                _wireTransactionRequests = value;
            }
        }

        internal void SaveOfxXml(XmlTextWriter xw, string tagName)
        {
            xw.WriteStartElement(tagName);

            // Base fields are written right after the start tag, ahead of the account, extension
            // and transactions.
            WriteXml(xw);

            if (_accountFrom != null) {
                _accountFrom.WriteXmlElement(xw, OfxTags.BankAccountFrom);
            }
            if (_ofxExtension != null) {
                _ofxExtension.SerializeExtension(xw, OfxTags.OfxExtension);
            }
            // Reads the field, not the property, so saving never creates a list; a null or empty
            // list writes no transaction elements.
            if (_wireTransactionRequests != null && _wireTransactionRequests.Count > 0)
            {
                foreach (WireTransactionRequest item in _wireTransactionRequests) 
                {
                    item.SaveOfxXml(xw, OfxTags.WireTransactionRequest);
                }
            }

            xw.WriteEndElement();
        }
    }
}
