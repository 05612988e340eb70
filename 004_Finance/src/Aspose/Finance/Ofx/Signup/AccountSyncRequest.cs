/*
 * Models a synchronization request for accounts. The base sync class reads and writes its own
 * part, and this class adds an optional extension and a list of account transaction requests.
 * Parsing passes the node to the base constructor, then appends one AccountTransactionRequest per
 * matching child. Writing emits the base part, the extension, then every request in list order,
 * all inside a caller-named element.
 */
namespace Aspose.Finance.Ofx.Signup
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class AccountSyncRequest : AbstractSyncRequest
    {
        private OfxExtensionType ofxExtension;

        private List<AccountTransactionRequest> accountTransactionRequests;

        public AccountSyncRequest()
        {}

        internal AccountSyncRequest(XmlNode node)
            : base(node)
        {
            // Children may come in any order and unknown names are ignored. A repeated extension
            // replaces the earlier one, while each request element adds an entry.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.OfxExtension))
                {
                    ofxExtension = new OfxExtensionType(item);
                }
                else if (item.LocalName.Equals(NameTable.AccountTransactionRequest))
                {
                    // Uses the lazily created property so that the first match allocates the list.
                    // For example, two matching children give two entries, in document order.
                    AccountTransactionRequests.Add(new AccountTransactionRequest(item));
                }
            }
        }

        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }

        public List<AccountTransactionRequest> AccountTransactionRequests
        {
            // Reading creates and keeps an empty list when none exists. Assigning null is allowed,
            // and the next read replaces it.
            get
            {
                if (accountTransactionRequests == null)
                {
                    accountTransactionRequests = new List<AccountTransactionRequest>();
                }
                return accountTransactionRequests;
            }
            set { accountTransactionRequests = value; }
        }

        internal void WriteAccountSyncRequest(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);
            base.WriteXml(writer);
            
            if (ofxExtension != null)
            {
                ofxExtension.SerializeExtension(writer, NameTable.OfxExtension);
            }

            // Checks the field, so writing never allocates. Null and empty both yield no request
            // elements.
            if (accountTransactionRequests != null && accountTransactionRequests.Count > 0)
            {
                foreach (AccountTransactionRequest accountTransactionRequest in accountTransactionRequests)
                {
                    accountTransactionRequest.WriteAccountTransactionXml(writer, NameTable.AccountTransactionRequest);
                }
            }
            writer.WriteEndElement();
        }
    }
}
