/*
 * Wraps an AccountInfoRequest in a transaction request. The base class receives the node first and
 * later writes its own part, while this class adds an optional extension block and the nested
 * request. The writer emits the base part, the extension, then the account info request, all
 * inside one element whose name the caller passes.
 */
namespace Aspose.Finance.Ofx.Signup
{
    using System;
    using System.Xml;

    public class AccountInfoTransactionRequest : AbstractTransactionRequest
    {
        private OfxExtensionType ofxExtension;

        private AccountInfoRequest accountInfoRequest;

        public AccountInfoTransactionRequest()
        {}

        internal AccountInfoTransactionRequest(XmlNode node)
            : base(node)
        {
            // The same children are scanned again after the base constructor. Only the extension
            // and request names are picked up here, and a repeat replaces the earlier object.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.OfxExtension))
                {
                    ofxExtension = new OfxExtensionType(item);
                }
                else if (item.LocalName.Equals(NameTable.AccountInfoRequest))
                {
                    accountInfoRequest = new AccountInfoRequest(item);
                }
            }
        }

        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }

        public AccountInfoRequest AccountInfoRequest
        {
            get { return accountInfoRequest; }
            set { accountInfoRequest = value; }
        }

        /// <summary>
        /// Null parts are skipped, so the element may contain only the base part. The order base
        /// part, extension, request is fixed.
        /// </summary>
        internal void WriteAccountInfoTransactionRequest(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);
            base.WriteXml(writer);
            
            if (ofxExtension != null)
            {
                ofxExtension.SerializeExtension(writer, NameTable.OfxExtension);
            }

            if (accountInfoRequest != null)
            {
                accountInfoRequest.WriteAccountInfoRequest(writer, NameTable.AccountInfoRequest);
            }
            writer.WriteEndElement();
        }
    }
}
