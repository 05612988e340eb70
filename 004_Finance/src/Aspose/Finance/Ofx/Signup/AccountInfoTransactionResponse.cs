/*
 * Wraps an AccountInfoResponse in a transaction response. The node goes to the base class first,
 * then this class looks for an optional extension and the nested response among the same children.
 * Writing emits the base part, the extension, then the response, inside one caller-named element,
 * skipping whichever of the two extra parts is null.
 */
namespace Aspose.Finance.Ofx.Signup
{
    using System;
    using System.Xml;

    public class AccountInfoTransactionResponse : AbstractTransactionResponse
    {
        private OfxExtensionType ofxExtension;

        private AccountInfoResponse accountInfoResponse;

        public AccountInfoTransactionResponse()
        {}

        internal AccountInfoTransactionResponse(XmlNode node)
            : base(node)
        {
            // Children may come in any order. Names other than the two tested are ignored, and a
            // repeat overwrites.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.OfxExtension))
                {
                    ofxExtension = new OfxExtensionType(item);
                }
                else if (item.LocalName.Equals(NameTable.AccountInfoResponse))
                {
                    accountInfoResponse = new AccountInfoResponse(item);
                }
            }
        }

        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }

        public AccountInfoResponse AccountInfoResponse
        {
            get { return accountInfoResponse; }
            set { accountInfoResponse = value; }
        }

        /// <summary>
        /// Writing order is fixed as base part, extension, response, regardless of the order
        /// parsed.
        /// </summary>
        internal void WriteAccountInfoTransactionResponse(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);
            base.WriteXml(writer);
            
            if (ofxExtension != null)
            {
                ofxExtension.SerializeExtension(writer, NameTable.OfxExtension);
            }

            if (accountInfoResponse != null)
            {
                accountInfoResponse.WriteAccountInfoResponse(writer, NameTable.AccountInfoResponse);
            }
            writer.WriteEndElement();
        }
    }
}
