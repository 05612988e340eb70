/*
 * Holds the wire-transfer request message set as two lists, one of transaction requests and one of
 * sync requests. The XmlNode constructor sorts each recognised child into its list in document
 * order, and SaveOfxXml writes every transaction request before any sync request, each under its
 * own tag. Both lists are created lazily by their getters.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Aspose.Finance.Ofx.WireTransfer;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Represents <code>WireTransferRequestMessageSetV1</code> OFX element.
    /// </summary>
    public class WireTransferRequestMessageSetV1 : AbstractRequestMessageSet
    {
        private List<WireTransactionRequest> _wireTransactionRequests;
        private List<WireSyncRequest> _wireSyncRequests;

        public WireTransferRequestMessageSetV1() { }

        internal WireTransferRequestMessageSetV1(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes) 
            {
                if (child.LocalName.Equals(OfxTags.WireTransactionRequest)) 
                {
                    // Adding through the property creates the list on the first match; children
                    // with other tags are skipped.
                    WireTransactionRequests.Add(new WireTransactionRequest(child));
                }
                else if (child.LocalName.Equals(OfxTags.WireSyncRequest)) 
                {
                    WireSyncRequests.Add(new WireSyncRequest(child));
                }
            }
        }


        /// <summary>
        /// Returns the list of <code>WireTransactionRequest</code> elements.
        /// </summary>
        public List<WireTransactionRequest> WireTransactionRequests
        {
            get 
            {
                // A null field, also after the setter was given null, becomes a new empty list, so
                // callers can add without a null check.
                if (_wireTransactionRequests == null) {
                    _wireTransactionRequests = new List<WireTransactionRequest>();
                }
                return _wireTransactionRequests;
            }
            set 
            {
                _wireTransactionRequests = value;
            }
        }


        /// <summary>
        /// Returns the list of <code>WireSyncRequest</code> elements.
        /// </summary>
        public List<WireSyncRequest> WireSyncRequests
        {
            get
            {
                if (_wireSyncRequests == null)
                {
                    _wireSyncRequests = new List<WireSyncRequest>();
                }
                return _wireSyncRequests;
            }
            set 
            {
                _wireSyncRequests = value;
            }
        }


        internal void SaveOfxXml(XmlTextWriter xw, string tagName)
        {
            xw.WriteStartElement(tagName);

            // Transactions are written as one group before syncs, so interleaved input such as
            // transaction, sync, transaction comes back out as transaction, transaction, sync.
            if (_wireTransactionRequests != null && _wireTransactionRequests.Count > 0)
            {
                foreach (WireTransactionRequest item in _wireTransactionRequests)
                {
                    item.SaveOfxXml(xw, OfxTags.WireTransactionRequest);
                }
            }
            // Checks the field so an unused list stays null; null and empty lists both add nothing
            // inside the wrapper.
            if (_wireSyncRequests != null && _wireSyncRequests.Count > 0)
            {
                foreach (WireSyncRequest item in _wireSyncRequests)
                {
                    item.SaveOfxXml(xw, OfxTags.WireSyncRequest);
                }
            }

            xw.WriteEndElement();
        }

    }
}
