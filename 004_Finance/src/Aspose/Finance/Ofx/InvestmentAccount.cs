namespace Aspose.Finance.Ofx {
    
    
    /// <summary>
    /// Encapsulates investment account details
    /// </summary>
    public class InvestmentAccount : AbstractAccount {
        
        /// <summary>
        /// Both identifiers are free text, and no format is enforced.
        /// </summary>
        private string brokerId;
        
        private string accountId;

        /// <summary>
        /// Initializes a new instance of the InvestmentAccount class.
        /// </summary>
        public InvestmentAccount() {
        }
        
        /// <summary>
        /// Initializes a new instance of the InvestmentAccount class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal InvestmentAccount(System.Xml.XmlNode node) {
            // Only the two known children are read; anything else, including base account
            // elements, is ignored here.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901565312))) {
                    BrokerId = subNode.InnerText;
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901590008))) {
                        AccountId = subNode.InnerText;
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set BrokerId field value
        /// FIID of broker or bank under whose purview the
        /// account falls
        /// </summary>
        public string BrokerId {
            get {
                return brokerId;
            }
            set {
                brokerId = value;
            }
        }
        
        /// <summary>
        /// Get or set AccountId field value
        /// Account Number
        /// </summary>
        public string AccountId {
            get {
                return accountId;
            }
            set {
                accountId = value;
            }
        }
        
        /// <summary>
        /// Writes an XML representation of this element.
        /// </summary>
        /// <param name="writer">
        /// XML writer
        /// </param>
        /// <param name="elementName">
        /// element name
        /// </param>
        internal void WriteXml(System.Xml.XmlTextWriter writer, string elementName) {
            // The wrapper is always written, even when both fields are null, so the result is an
            // empty element.
            writer.WriteStartElement(elementName);
            if (brokerId != null) {
                writer.WriteElementString(StringTable2.fmp(1901565312), BrokerId);
            }
            if (accountId != null) {
                writer.WriteElementString(StringTable2.fmp(1901590008), AccountId);
            }
            writer.WriteEndElement();
        }
    }
}
