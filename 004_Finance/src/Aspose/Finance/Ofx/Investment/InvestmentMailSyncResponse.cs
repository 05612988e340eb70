/*
 * Reads and writes an investment mail synchronization response. The internal constructor first
 * lets the base type read the node, then walks the same node's children: it keeps the account-from
 * and extension aggregates and appends every transaction-response element to a list that is
 * created on first use. WriteMailSyncResponse emits the wrapper element, then whatever the
 * inherited WriteXml writes, then the account, the extension and each transaction response, in
 * that order. Null members and an empty list are skipped, so an instance built with the default
 * constructor writes only the wrapper and the base content.
 */
using System.Xml;
using System.Collections.Generic;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// This class represents the message response for transactions individually to bank
    /// </summary>

    public class InvestmentMailSyncResponse : AbstractSyncResponse
    {
        InvestmentAccount investmentAccountFrom;

        OfxExtensionType ofxExtension;

        List<InvestmentMailTransactionResponse> invMailTrnResponses;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public InvestmentMailSyncResponse()
        {
        }
        /// <summary>
        /// Internal Constructor
        /// </summary>
        /// <param name="src">Xml Node read</param>

        internal InvestmentMailSyncResponse(XmlNode src) : base(src)
        {
            // Children whose names match no branch are ignored. A repeated account or extension
            // element overwrites the earlier one, so the last one wins.
            foreach (XmlNode node in src.ChildNodes)
            {
                if (node.LocalName.Equals(StringTable2.FromNumber(1901587757)))
                {
                    investmentAccountFrom = new InvestmentAccount(node);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901579079)))
                {
                    ofxExtension = new OfxExtensionType(node);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587696)))
                {
                    // This goes through the property rather than the field, so the list is created
                    // on the first match and the responses keep their document order.
                    InvestmentMailTransactionResponses.Add(new InvestmentMailTransactionResponse(node));
                }
            }
        }
        /// <summary>
        /// Investment Account From Aggregate
        /// </summary>
        public InvestmentAccount InvestmentAccountFrom
        {
            get { return investmentAccountFrom; }
            set { investmentAccountFrom = value; }
        }
        /// <summary>
        /// OFX extension aggregate
        /// </summary>
        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }
        /// <summary>
        /// Investment Mail Transaction Responses
        /// </summary>
        public List<InvestmentMailTransactionResponse> InvestmentMailTransactionResponses
        {
            get
            {
                // Because the list is created lazily, the getter never returns null. The setter
                // can still store null, and the next get then replaces it with a new empty list.
                if (invMailTrnResponses == null)
                {
                    invMailTrnResponses = new List<InvestmentMailTransactionResponse>();
                }

                return invMailTrnResponses;
            }
            set { invMailTrnResponses = value; }
        }
        /// <summary>
        /// Internal method to write object to xml
        /// </summary>
        /// <param name="writer">Xml StreamWriter</param>
        /// <param name="elementName">Element Name</param>

        internal void WriteMailSyncResponse(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            WriteXml(writer);
            if (investmentAccountFrom != null)
                investmentAccountFrom.WriteXml(writer, StringTable2.FromNumber(1901587757));
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(writer, StringTable2.FromNumber(1901579079));
            // This checks the field, not the property, so writing does not allocate a list. A null
            // or empty list produces no child elements.
            if (invMailTrnResponses != null && invMailTrnResponses.Count > 0)
            {
                foreach (InvestmentMailTransactionResponse i in invMailTrnResponses)
                {
                    // Each item is written under the same element name the constructor matches, so
                    // a written response reads back into this list.
                    i.WriteMailTransactionResponse(writer, StringTable2.FromNumber(1901587696));
                }
            }
            writer.WriteEndElement();
        }
    }
}
