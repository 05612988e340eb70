namespace Aspose.Finance.Ofx.Investment {
    
    
    /// <summary>
    /// Encapsulates contributions, withdrawals and earnings entity
    /// </summary>
    public class Withdrawals {
        
        /// <summary>
        /// Every amount is kept as the raw string, and none of them is parsed.
        /// </summary>
        private string preTax;
        
        private string afterTax;
        
        private string match;
        
        private string profitSharing;
        
        private string rollover;
        
        private string otherVest;
        
        private string otherNonvest;
        
        private string total;

        /// <summary>
        /// Initializes a new instance of the Withdrawals class.
        /// </summary>
        public Withdrawals() {
        }
        
        /// <summary>
        /// Initializes a new instance of the Withdrawals class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal Withdrawals(System.Xml.XmlNode node) {
            // One pass over the children in document order; unknown names are skipped and a
            // duplicate name overwrites the earlier value.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901584622))) {
                    PreTax = subNode.InnerText;
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901584541))) {
                        AfterTax = subNode.InnerText;
                    }
                    else {
                        if (subNode.LocalName.Equals(StringTable2.fmp(1901584522))) {
                            Match = subNode.InnerText;
                        }
                        else {
                            if (subNode.LocalName.Equals(StringTable2.fmp(1901584566))) {
                                ProfitSharing = subNode.InnerText;
                            }
                            else {
                                if (subNode.LocalName.Equals(StringTable2.fmp(1901584554))) {
                                    Rollover = subNode.InnerText;
                                }
                                else {
                                    if (subNode.LocalName.Equals(StringTable2.fmp(1901584475))) {
                                        OtherVest = subNode.InnerText;
                                    }
                                    else {
                                        if (subNode.LocalName.Equals(StringTable2.fmp(1901584459))) {
                                            OtherNonvest = subNode.InnerText;
                                        }
                                        else {
                                            if (subNode.LocalName.Equals(StringTable2.fmp(1901584508))) {
                                                // Total is taken as given. Nothing here checks that
                                                // it equals the sum of the other amounts.
                                                Total = subNode.InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set PreTax field value
        /// OFX 2.0 Pre-tax amount
        /// </summary>
        public string PreTax {
            get {
                return preTax;
            }
            set {
                preTax = value;
            }
        }
        
        /// <summary>
        /// Get or set AfterTax field value
        /// OFX 2.0 After-tax amount
        /// </summary>
        public string AfterTax {
            get {
                return afterTax;
            }
            set {
                afterTax = value;
            }
        }
        
        /// <summary>
        /// Get or set Match field value
        /// OFX 2.0 Employer Matching amount
        /// </summary>
        public string Match {
            get {
                return match;
            }
            set {
                match = value;
            }
        }
        
        /// <summary>
        /// Get or set ProfitSharing field value
        /// OFX 2.0 Profit sharing amount
        /// </summary>
        public string ProfitSharing {
            get {
                return profitSharing;
            }
            set {
                profitSharing = value;
            }
        }
        
        /// <summary>
        /// Get or set Rollover field value
        /// OFX 2.0 Amount rolled over
        /// </summary>
        public string Rollover {
            get {
                return rollover;
            }
            set {
                rollover = value;
            }
        }
        
        /// <summary>
        /// Get or set OtherVest field value
        /// OFX 2.0 Vested amount from employer not directly contributed
        /// </summary>
        public string OtherVest {
            get {
                return otherVest;
            }
            set {
                otherVest = value;
            }
        }
        
        /// <summary>
        /// Get or set OtherNonvest field value
        /// OFX 2.0 Nonvested amount from employer not directly
        /// contributed
        /// </summary>
        public string OtherNonvest {
            get {
                return otherNonvest;
            }
            set {
                otherNonvest = value;
            }
        }
        
        /// <summary>
        /// Get or set Total field value
        /// OFX 2.0 (computed) Total of all fields
        /// </summary>
        public string Total {
            // Nothing recomputes this value when the other amounts change, so callers must keep it
            // in step themselves.
            get {
                return total;
            }
            set {
                total = value;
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
            // The elements are written in a fixed order, pre-tax first and total last, whatever
            // order they were read in. The wrapper element is written even when every field is
            // null.
            writer.WriteStartElement(elementName);
            // A null field is omitted, while an empty string is written as an empty element.
            if (preTax != null) {
                writer.WriteElementString(StringTable2.fmp(1901584622), PreTax);
            }
            if (afterTax != null) {
                writer.WriteElementString(StringTable2.fmp(1901584541), AfterTax);
            }
            if (match != null) {
                writer.WriteElementString(StringTable2.fmp(1901584522), Match);
            }
            if (profitSharing != null) {
                writer.WriteElementString(StringTable2.fmp(1901584566), ProfitSharing);
            }
            if (rollover != null) {
                writer.WriteElementString(StringTable2.fmp(1901584554), Rollover);
            }
            if (otherVest != null) {
                writer.WriteElementString(StringTable2.fmp(1901584475), OtherVest);
            }
            if (otherNonvest != null) {
                writer.WriteElementString(StringTable2.fmp(1901584459), OtherNonvest);
            }
            if (total != null) {
                writer.WriteElementString(StringTable2.fmp(1901584508), Total);
            }
            writer.WriteEndElement();
        }
    }
}
