namespace Aspose.Finance.Ofx.Investment {
    
    
    /// <summary>
    /// Indicates the year-to-date amounts
    /// (for the current year),
    /// accurate at the time of the statement or request
    /// </summary>
    public class YearToDate {
        
        /// <summary>
        /// Both dates are plain strings, and nothing checks that the start comes before the end.
        /// </summary>
        private string startDate;
        
        private string endDate;
        
        private Contributions contributions;
        
        private Withdrawals withdrawals;
        
        private Earnings earnings;

        /// <summary>
        /// Initializes a new instance of the YearToDate class.
        /// </summary>
        public YearToDate() {
        }
        
        /// <summary>
        /// Initializes a new instance of the YearToDate class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal YearToDate(System.Xml.XmlNode node) {
            // Nested objects are built straight from their child node; a repeated child replaces
            // the earlier object.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901590408))) {
                    StartDate = subNode.InnerText;
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901590454))) {
                        EndDate = subNode.InnerText;
                    }
                    else {
                        if (subNode.LocalName.Equals(StringTable2.fmp(1901588458))) {
                            // Contributions and Earnings write through their own method names,
                            // while Withdrawals uses WriteXml. The element name is passed in each
                            // case so read and write use the same key.
                            Contributions = new Contributions(subNode);
                        }
                        else {
                            if (subNode.LocalName.Equals(StringTable2.fmp(1901588382))) {
                                Withdrawals = new Withdrawals(subNode);
                            }
                            else {
                                if (subNode.LocalName.Equals(StringTable2.fmp(1901588400))) {
                                    Earnings = new Earnings(subNode);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set StartDate field value
        /// OFX 2.0 The start time for this date range (inclusive).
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
        /// OFX 2.0 The end time for this date range (exclusive).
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
        /// Get or set Contributions field value
        /// OFX 2.0 Total of all contributions so far this year
        /// </summary>
        public Contributions Contributions {
            get {
                return contributions;
            }
            set {
                contributions = value;
            }
        }
        
        /// <summary>
        /// Get or set Withdrawals field value
        /// OFX 2.0 Total of all Withdrawals so far this year
        /// </summary>
        public Withdrawals Withdrawals {
            get {
                return withdrawals;
            }
            set {
                withdrawals = value;
            }
        }
        
        /// <summary>
        /// Get or set Earnings field value
        /// OFX 2.0 Total of all earnings so far this year
        /// </summary>
        public Earnings Earnings {
            get {
                return earnings;
            }
            set {
                earnings = value;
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
            // The order here is fixed: the dates, then contributions, withdrawals and earnings.
            // Any section that is null is left out.
            writer.WriteStartElement(elementName);
            if (startDate != null) {
                writer.WriteElementString(StringTable2.fmp(1901590408), StartDate);
            }
            if (endDate != null) {
                writer.WriteElementString(StringTable2.fmp(1901590454), EndDate);
            }
            if (contributions != null) {
                contributions.WriteContributions(writer, StringTable2.fmp(1901588458));
            }
            if (withdrawals != null) {
                withdrawals.WriteXml(writer, StringTable2.fmp(1901588382));
            }
            if (earnings != null) {
                earnings.WriteEarnings(writer, StringTable2.fmp(1901588400));
            }
            writer.WriteEndElement();
        }
    }
}
