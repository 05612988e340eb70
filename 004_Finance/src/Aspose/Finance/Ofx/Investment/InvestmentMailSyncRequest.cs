using System.Xml;
using System.Collections.Generic;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// This class represents the message request for transactions individually to bank
    /// </summary>

    public class InvestmentMailSyncRequest : AbstractSyncRequest
    {
        /// <summary>
        /// Both flags default to false and are written unconditionally, so output always carries
        /// them even if the source omitted them.
        /// </summary>
        bool includeImages = false;

        bool useHtml = false;

        InvestmentAccount investmentAccountFrom;

        OfxExtensionType ofxExtension;

        /// <summary>
        /// Created lazily by the property getter; it stays null until first accessed, and the
        /// writer treats null and empty alike.
        /// </summary>
        List<InvestmentMailTransactionRequest> invMailTrnRequests;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public InvestmentMailSyncRequest()
        {
        }
        /// <summary>
        /// Internal Constructor
        /// </summary>
        /// <param name="src">Xml Node read</param>
        internal InvestmentMailSyncRequest(XmlNode src) : base(src)
        {
            // Runs after the base constructor has read the same node; this loop handles only the
            // sync-specific children.
            foreach (XmlNode node in src.ChildNodes)
            {

                if (node.LocalName.Equals(StringTable2.FromNumber(1901579177)))
                {
                    includeImages = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901579097)))
                {
                    useHtml = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587757)))
                {
                    investmentAccountFrom = new InvestmentAccount(node);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901579079)))
                {
                    ofxExtension = new OfxExtensionType(node);
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587679)))
                {
                    // Uses the property, not the field, so the list is created on the first
                    // transaction; transactions keep their document order.
                    InvestmentMailTransactionRequests.Add(new InvestmentMailTransactionRequest(node));
                }
            }
        }
        /// <summary>
        /// Include Images Is a boolean value indicates whether images are required to transact business with client or not.
        /// </summary>
        public bool IncludeImages
        {
            get { return includeImages; }
            set { includeImages = value; }
        }
        /// <summary>
        /// Indicates whether HTML format is required for constructing output bill messages.
        /// </summary>
        public bool UseHtml
        {
            get { return useHtml; }
            set { useHtml = value; }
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
        /// Invest mail trsansaction request
        /// </summary>
        public List<InvestmentMailTransactionRequest> InvestmentMailTransactionRequests
        {
            // Never returns null: a null assigned through the setter is replaced by a new empty
            // list on the next get.
            get
            {
                if (invMailTrnRequests == null)
                {
                    invMailTrnRequests = new List<InvestmentMailTransactionRequest>();
                }
                return invMailTrnRequests;
            }
            set { invMailTrnRequests = value; }
        }
        /// <summary>
        /// Internal method to write object to xml
        /// </summary>
        /// <param name="writer">Xml StreamWriter</param>
        /// <param name="elementName">Element Name</param>

        internal void WriteMailSyncRequest(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // Base sync fields are written first, ahead of the flags, so they lead the element's
            // children.
            WriteXml(writer);
            writer.WriteElementString(StringTable2.FromNumber(1901579177), InvariantFormatter.ToInvariantString(includeImages));
            writer.WriteElementString(StringTable2.FromNumber(1901579097), InvariantFormatter.ToInvariantString(useHtml));
            if (investmentAccountFrom != null)
                investmentAccountFrom.WriteXml(writer, StringTable2.FromNumber(1901587757));
            if (ofxExtension != null)
                ofxExtension.SerializeExtension(writer, StringTable2.FromNumber(1901579079));
            // An empty or null list writes no transaction elements, leaving just the wrapper and
            // header fields.
            if (invMailTrnRequests != null && invMailTrnRequests.Count > 0)
            {
                foreach (InvestmentMailTransactionRequest i in invMailTrnRequests)
                {
                    i.WriteMailTransactionRequest(writer, StringTable2.FromNumber(1901587679));
                }
            }
            writer.WriteEndElement();
        }
    }
}
