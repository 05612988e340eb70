namespace Aspose.Finance.Ofx {
    
    
    /// <summary>
    /// Lineitem
    /// </summary>
    public class LineItem {
        
        /// <summary>
        /// Both values are raw strings; the amount is not parsed.
        /// </summary>
        private string lineItemAmount;
        
        private string lineItemDescription;

        /// <summary>
        /// Initializes a new instance of the LineItem class.
        /// </summary>
        public LineItem() {
        }
        
        /// <summary>
        /// Initializes a new instance of the LineItem class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal LineItem(System.Xml.XmlNode node) {
            // Unknown children are skipped, and a duplicate element overwrites the earlier value.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901565039))) {
                    LineItemAmount = subNode.InnerText;
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901564957))) {
                        LineItemDescription = subNode.InnerText;
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set LineItemAmount field value
        /// </summary>
        public string LineItemAmount {
            get {
                return lineItemAmount;
            }
            set {
                lineItemAmount = value;
            }
        }
        
        /// <summary>
        /// Get or set LineItemDescription field value
        /// </summary>
        public string LineItemDescription {
            get {
                return lineItemDescription;
            }
            set {
                lineItemDescription = value;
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
            // The wrapper is written even when both fields are null. An empty string is written as
            // an empty element, while null is omitted.
            writer.WriteStartElement(elementName);
            if (lineItemAmount != null) {
                writer.WriteElementString(StringTable2.fmp(1901565039), LineItemAmount);
            }
            if (lineItemDescription != null) {
                writer.WriteElementString(StringTable2.fmp(1901564957), LineItemDescription);
            }
            writer.WriteEndElement();
        }
    }
}
