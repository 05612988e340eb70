namespace Aspose.Finance.Ofx {
    
    
    /// <summary>
    /// Represents a ledger balance
    /// Page 116 of OFX 1.6.0 spec
    /// </summary>
    public class LedgerBalance {
        
        /// <summary>
        /// Both values are marked mandatory, but nothing enforces it; a null one is simply not
        /// written.
        /// </summary>
        private string balanceAmount;
        
        private string dateAsOf;

        /// <summary>
        /// Initializes a new instance of the LedgerBalance class.
        /// </summary>
        public LedgerBalance() {
        }
        
        /// <summary>
        /// Initializes a new instance of the LedgerBalance class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal LedgerBalance(System.Xml.XmlNode node) {
            // Only these two children are read, matched by local name; the last duplicate wins.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901579223))) {
                    BalanceAmount = subNode.InnerText;
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901579202))) {
                        DateAsOf = subNode.InnerText;
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set BalanceAmount field value
        /// (Balance amount, Mandatory)
        /// </summary>
        public string BalanceAmount {
            get {
                return balanceAmount;
            }
            set {
                balanceAmount = value;
            }
        }
        
        /// <summary>
        /// Get or set DateAsOf field value
        /// (Date of balance, Mandatory)
        /// </summary>
        public string DateAsOf {
            get {
                return dateAsOf;
            }
            set {
                dateAsOf = value;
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
            // Omitting a null mandatory field yields an element missing required content, and no
            // error is raised.
            writer.WriteStartElement(elementName);
            if (balanceAmount != null) {
                writer.WriteElementString(StringTable2.fmp(1901579223), BalanceAmount);
            }
            if (dateAsOf != null) {
                writer.WriteElementString(StringTable2.fmp(1901579202), DateAsOf);
            }
            writer.WriteEndElement();
        }
    }
}
