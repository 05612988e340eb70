namespace Aspose.Finance.Ofx.Loan {
    
    
    /// <summary>
    /// Encapsulates loan amortization request
    /// </summary>
    public class AmortizationRequest {
        
        /// <summary>
        /// All three fields are optional here and left out on write when null.
        /// </summary>
        private LoanAccount loanAccountFrom;
        
        private string startDate;
        
        private string endDate;

        /// <summary>
        /// Initializes a new instance of the AmortizationRequest class.
        /// </summary>
        public AmortizationRequest() {
        }
        
        /// <summary>
        /// Initializes a new instance of the AmortizationRequest class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal AmortizationRequest(System.Xml.XmlNode node) {
            // StartDate and EndDate use the same element-name keys as YearToDate's date range.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901578534))) {
                    LoanAccountFrom = new LoanAccount(subNode);
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901590408))) {
                        StartDate = subNode.InnerText;
                    }
                    else {
                        if (subNode.LocalName.Equals(StringTable2.fmp(1901590454))) {
                            // No check ensures EndDate follows StartDate; both are kept as text.
                            EndDate = subNode.InnerText;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set LoanAccountFrom field value
        /// (Account identifier)
        /// </summary>
        public LoanAccount LoanAccountFrom {
            get {
                return loanAccountFrom;
            }
            set {
                loanAccountFrom = value;
            }
        }
        
        /// <summary>
        /// Get or set StartDate field value
        /// (First amortization date requested)
        /// </summary>
        public string StartDate {
            get {
                return startDate;
            }
            set {
                startDate = value;
            }
        }
        
        /// <summary>
        /// Get or set EndDate field value
        /// (Last amortization  date requested)
        /// </summary>
        public string EndDate {
            get {
                return endDate;
            }
            set {
                endDate = value;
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
            // The order is fixed: account, then start date, then end date.
            writer.WriteStartElement(elementName);
            if (loanAccountFrom != null) {
                LoanAccountFrom.WriteXml(writer, StringTable2.fmp(1901578534));
            }
            if (startDate != null) {
                writer.WriteElementString(StringTable2.fmp(1901590408), StartDate);
            }
            if (endDate != null) {
                writer.WriteElementString(StringTable2.fmp(1901590454), EndDate);
            }
            writer.WriteEndElement();
        }
    }
}
