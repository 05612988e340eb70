namespace Aspose.Finance.Ofx.Investment {
    
    
    /// <summary>
    /// Encapsulates vestiture information for a particular security
    /// for a full vesting schedule
    /// Used to retrieve vesting information for a particular investment
    /// (for example, 401(K) account).
    /// Retirement accounts can be funded by an employee and/or an
    /// employer.
    /// For example, an employee might contribute 10% of his/her pay,
    /// and the employer will contribute a percent of all employees’
    /// pay.
    /// There are two types of funded contributions.
    /// * vested = investments that belong exclusively to the
    /// individual.
    /// * nonvested = investments that belong to the individual on
    /// the condition that he or she
    /// fulfills other employer requirements.
    /// Vesting refers to the employer’s contribution.
    /// </summary>
    public class VestInfo {
        
        /// <summary>
        /// Both fields keep the raw text, so dates and percentages are neither checked nor
        /// reformatted on the way through.
        /// </summary>
        private string vestDate;
        
        private string vestPercent;

        /// <summary>
        /// Initializes a new instance of the VestInfo class.
        /// </summary>
        public VestInfo() {
        }
        
        /// <summary>
        /// Initializes a new instance of the VestInfo class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal VestInfo(System.Xml.XmlNode node) {
            // Matched by local name; unknown children are ignored and a repeated element keeps the
            // last value.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901565413))) {
                    VestDate = subNode.InnerText;
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901565330))) {
                        VestPercent = subNode.InnerText;
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set VestDate field value
        /// (Date security vests, Optional, ISO 8601 style, local time)
        /// </summary>
        public string VestDate {
            get {
                return vestDate;
            }
            set {
                vestDate = value;
            }
        }
        
        /// <summary>
        /// Get or set VestPercent field value
        /// (Percent vested, Optional)
        /// </summary>
        public string VestPercent {
            get {
                return vestPercent;
            }
            set {
                vestPercent = value;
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
            // The wrapper element is always written, so a VestInfo with both fields null still
            // produces an empty element.
            writer.WriteStartElement(elementName);
            // A null field is left out entirely, while an empty string is written as an empty
            // element, so null and "" round-trip differently.
            if (vestDate != null) {
                writer.WriteElementString(StringTable2.fmp(1901565413), VestDate);
            }
            if (vestPercent != null) {
                writer.WriteElementString(StringTable2.fmp(1901565330), VestPercent);
            }
            writer.WriteEndElement();
        }
    }
}
