/*
 * Payee synchronisation request holding an optional OFX extension and a list of payee transaction
 * requests. The constructor hands the node to the AbstractSyncRequest base, then reads these two
 * kinds of children itself. Writing opens a caller-named element, emits the WriteXml output, then
 * the extension and the requests, and closes the element.
 */
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public class PayeeSyncRequest : AbstractSyncRequest
    {
        #region Constructors and Destructors
        public PayeeSyncRequest()
        {
        }
        /// <summary>
        /// The whole node goes to the base constructor first. This loop matches only the extension
        /// and the transaction requests: a repeated extension child replaces the earlier one, and
        /// each request child adds an entry.
        /// </summary>
        internal PayeeSyncRequest(XmlNode node)
            : base(node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    // The extension child is parsed by OfxExtensionType and written back later
                    // through its SerializeExtension.
                    this.OfxExtension = new OfxExtensionType(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589258)))
                {
                    this.PayeeTransactionRequests.Add(new PayeeTransactionRequest(childNode));
                }
            }
        }
        #endregion
        #region Public Properties
        public OfxExtensionType OfxExtension
        {
            get
            {
                return this._ofxExtension;
            }
            set
            {
                this._ofxExtension = value;
            }
        }

        /// <summary>
        /// Created empty on first read. A null assigned through the setter is replaced by a new
        /// empty list on the next read.
        /// </summary>
        public List<PayeeTransactionRequest> PayeeTransactionRequests
        {
            get
            {
                if (this._payeeTransactionRequests == null)
                {
                    this._payeeTransactionRequests = new List<PayeeTransactionRequest>();
                }
                return this._payeeTransactionRequests;
            }
            set
            {
                this._payeeTransactionRequests = value;
            }
        }
        #endregion
        /// <summary>
        /// The output order is the WriteXml output, then the extension if set, then each
        /// transaction request under the name key the constructor matched.
        /// </summary>
        internal void WritePayeeSyncRequest(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            // Runs right after the start tag, so whatever it writes comes before the extension and
            // the requests.
            this.WriteXml(writer);
            if (this._ofxExtension != null)
            {
                this._ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
            }
            if (this._payeeTransactionRequests != null && this._payeeTransactionRequests.Count > 0)
            {
                foreach (PayeeTransactionRequest payeeTransactionRequest in this._payeeTransactionRequests)
                {
                    payeeTransactionRequest.WritePayeeTransactionRequest(writer, StringTable2.fmp(1901589258));
                }
            }
            writer.WriteEndElement();
        }
        #region Fields
        private OfxExtensionType _ofxExtension;
        /// <summary>
        /// Stays null until PayeeTransactionRequests is read or set. The writer treats null and
        /// empty alike and writes no request elements.
        /// </summary>
        private List<PayeeTransactionRequest> _payeeTransactionRequests;
        #endregion
    }
}
