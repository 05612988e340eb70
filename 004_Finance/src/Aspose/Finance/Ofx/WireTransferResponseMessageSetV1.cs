/*
 * Holds the wire-transfer response message set: a list of transaction responses and a list of sync
 * responses. Reading a node files each recognised child into the matching list, keeping document
 * order within each list. Writing emits all transaction responses first and then all sync
 * responses inside the given tag, and each getter builds its list on first use.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Aspose.Finance.Ofx.WireTransfer;

namespace Aspose.Finance.Ofx
{
   /// <summary>
   /// Represents <code>WireTransferResponseMessageSetV1</code> OFX element.
   /// </summary>
   public class WireTransferResponseMessageSetV1 : AbstractResponseMessageSet
   {
        private List<WireTransactionResponse> _wireTransactionResponses;
        private List<WireSyncResponse> _wireSyncResponses;

        public WireTransferResponseMessageSetV1() { }

        internal WireTransferResponseMessageSetV1(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(OfxTags.WireTransactionResponse))
                {
                    // The property getter creates the list when the first matching child is found;
                    // unrecognised children are dropped.
                    WireTransactionResponses.Add(new WireTransactionResponse(child));
                }
                else if (child.LocalName.Equals(OfxTags.WireSyncResponse))
                {
                    WireSyncResponses.Add(new WireSyncResponse(child));
                }
            }
        }


        /// <summary>
        /// Returns the list of <code>WireTransactionResponse</code> elements.
        /// </summary>
        public List<WireTransactionResponse> WireTransactionResponses
        {
            get
            {
                // Returns a new empty list whenever the field is null, including after it was set
                // to null, so the getter never yields null.
                if (_wireTransactionResponses == null)
                {
                    _wireTransactionResponses = new List<WireTransactionResponse>();
                }
                return _wireTransactionResponses;
            }
            set
            {
                _wireTransactionResponses = value;
            }
        }


        /// <summary>
        /// Returns the list of <code>WireSyncResponse</code> elements.
        /// </summary>
        public List<WireSyncResponse> WireSyncResponses
        {
            get
            {
                if (_wireSyncResponses == null)
                {
                    _wireSyncResponses = new List<WireSyncResponse>();
                }
                return _wireSyncResponses;
            }
            set
            {
                _wireSyncResponses = value;
            }
        }


        internal void SaveOfxXml(XmlTextWriter xw, string tagName)
        {
            xw.WriteStartElement(tagName);

            // All transaction responses are written before any sync response, so input order that
            // mixes the two, for example sync, transaction, is saved as transaction, sync.
            if (_wireTransactionResponses != null && _wireTransactionResponses.Count > 0) 
            {
                foreach (WireTransactionResponse item in _wireTransactionResponses) 
                {
                    item.SaveOfxXml(xw, OfxTags.WireTransactionResponse);
                }
            }
            // Uses the field rather than the property, so saving never allocates a list, and a
            // null or empty list writes nothing.
            if (_wireSyncResponses != null && _wireSyncResponses.Count > 0)
            {
                foreach (WireSyncResponse item in _wireSyncResponses)
                {
                    item.SaveOfxXml(xw, OfxTags.WireSyncResponse);
                }
            }

            xw.WriteEndElement();
        }
    }
}
