namespace Aspose.Finance.Ofx {
    
    
    /// <summary>
    /// Last payment information
    /// </summary>
    public class LastPmtInfoType {
        
        /// <summary>
        /// Both values are kept as text without parsing, so any format round-trips unchanged.
        /// </summary>
        private string lastPaymentDate;
        
        private string lastPaymentAmount;

        /// <summary>
        /// Initializes a new instance of the LastPmtInfoType class.
        /// </summary>
        public LastPmtInfoType() {
        }
        
        /// <summary>
        /// Initializes a new instance of the LastPmtInfoType class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal LastPmtInfoType(System.Xml.XmlNode node) {
            // Unknown children are ignored; a repeated element keeps its last value.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901565002))) {
                    LastPaymentDate = subNode.InnerText;
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901565052))) {
                        LastPaymentAmount = subNode.InnerText;
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set LastPaymentDate field value
        /// </summary>
        public string LastPaymentDate {
            get {
                return lastPaymentDate;
            }
            set {
                lastPaymentDate = value;
            }
        }
        
        /// <summary>
        /// Get or set LastPaymentAmount field value
        /// </summary>
        public string LastPaymentAmount {
            get {
                return lastPaymentAmount;
            }
            set {
                lastPaymentAmount = value;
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
            // The wrapper is always written, and null fields are left out, so an empty object
            // becomes an empty element.
            writer.WriteStartElement(elementName);
            if (lastPaymentDate != null) {
                writer.WriteElementString(StringTable2.fmp(1901565002), LastPaymentDate);
            }
            if (lastPaymentAmount != null) {
                writer.WriteElementString(StringTable2.fmp(1901565052), LastPaymentAmount);
            }
            writer.WriteEndElement();
        }
    }
}
