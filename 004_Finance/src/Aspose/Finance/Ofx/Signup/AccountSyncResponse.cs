/*
 * Models a synchronization response for accounts. The base sync class handles its own part, and
 * this class adds an optional extension and a list of account transaction responses. The node
 * constructor gives the node to the base first, then appends one AccountTransactionResponse for
 * each matching child. The writer emits the base part, the extension and each response in list
 * order inside one caller-named element.
 */
namespace Aspose.Finance.Ofx.Signup
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class AccountSyncResponse : AbstractSyncResponse
    {
        private OfxExtensionType ofxExtension;

        private List<AccountTransactionResponse> accountTransactionResponses;

        public AccountSyncResponse()
        {}

        internal AccountSyncResponse(XmlNode node)
            : base(node)
        {
            // Any child order works. A repeated extension overwrites the earlier one, while every
            // response element is kept.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.OfxExtension))
                {
                    ofxExtension = new OfxExtensionType(item);
                }
                else if (item.LocalName.Equals(NameTable.AccountTransactionResponse))
                {
                    // Going through the property creates the list on the first match. For example,
                    // three matching children yield three entries in document order.
                    AccountTransactionResponses.Add(new AccountTransactionResponse(item));
                }
            }
        }

        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }

        public List<AccountTransactionResponse> AccountTransactionResponses
        {
            // A read with no list present allocates and stores an empty one. Null can be assigned
            // and is replaced on the next read.
            get
            {
                if (accountTransactionResponses == null)
                {
                    accountTransactionResponses = new List<AccountTransactionResponse>();
                }
                return accountTransactionResponses;
            }
            set { accountTransactionResponses = value; }
        }

        internal void WriteAccountSyncResponse(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);
            base.WriteXml(writer);
            
            if (ofxExtension != null)
            {
                ofxExtension.SerializeExtension(writer, NameTable.OfxExtension);
            }

            // Tests the field directly so that writing never allocates. Null and empty lists both
            // write no response elements.
            if (accountTransactionResponses != null && accountTransactionResponses.Count > 0)
            {
                foreach (AccountTransactionResponse accountTransactionResponse in accountTransactionResponses)
                {
                    accountTransactionResponse.WriteAccountTransactionResponseXml(writer, NameTable.AccountTransactionResponse);
                }
            }
            writer.WriteEndElement();
        }
    }
}
