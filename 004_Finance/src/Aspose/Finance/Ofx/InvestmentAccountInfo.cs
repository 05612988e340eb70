namespace Aspose.Finance.Ofx {
    /// <summary>
    /// Encapsulates investment account information entity
    /// Page 67 of OFX 1.6.0 spec
    /// </summary>
    public class InvestmentAccountInfo : AbstractAccountInfo {
        
        private InvestmentAccount investmentAccountFrom;
        
        /// <summary>
        /// NORMAL is the initial value, so an object that is never parsed or assigned still writes
        /// a product type of NORMAL.
        /// </summary>
        private UsProductEnum usProductType = UsProductEnum.NORMAL;
        
        /// <summary>
        /// A bool has no unset state, so WriteXml always writes Checking and a missing element
        /// reads back as false.
        /// </summary>
        private bool checking;
        
        private ServiceStatusEnum serviceStatus;
        
        private InvestmentAccountEnum investmentAccountType;
        
        /// <summary>
        /// Tracks whether InvestmentAccountType was ever assigned, since the enum cannot express
        /// "absent"; WriteXml writes the element only when this is true.
        /// </summary>
        private bool investmentAccountTypeSet;
        
        private string optionLevel;

        /// <summary>
        /// Initializes a new instance of the InvestmentAccountInfo class.
        /// </summary>
        public InvestmentAccountInfo() {
        }
        
        /// <summary>
        /// Initializes a new instance of the InvestmentAccountInfo class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal InvestmentAccountInfo(System.Xml.XmlNode node) {
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901587757))) {
                    InvestmentAccountFrom = new InvestmentAccount(subNode);
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901565361))) {
                        // Enum.Parse throws on unmatched text, which stops the load; when the
                        // element is absent the value stays NORMAL.
                        UsProductType = ((UsProductEnum)(System.Enum.Parse(typeof(UsProductEnum), subNode.InnerText)));
                    }
                    else {
                        if (subNode.LocalName.Equals(StringTable2.fmp(1901565349))) {
                            // Parsing goes through InvariantFormatter so that it matches
                            // ToInvariantString in WriteXml and the text round-trips.
                            Checking = InvariantFormatter.ParseBoolean(subNode.InnerText);
                        }
                        else {
                            if (subNode.LocalName.Equals(StringTable2.fmp(1901589797))) {
                                ServiceStatus = ((ServiceStatusEnum)(System.Enum.Parse(typeof(ServiceStatusEnum), subNode.InnerText)));
                            }
                            else {
                                if (subNode.LocalName.Equals(StringTable2.fmp(1901565266))) {
                                    // The setter is called so that the flag is raised and the type
                                    // is written back out.
                                    InvestmentAccountType = ((InvestmentAccountEnum)(System.Enum.Parse(typeof(InvestmentAccountEnum), subNode.InnerText)));
                                }
                                else {
                                    if (subNode.LocalName.Equals(StringTable2.fmp(1901565252))) {
                                        OptionLevel = subNode.InnerText;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set InvestmentAccountFrom field value
        /// (Investment account, Mandatory)
        /// </summary>
        public InvestmentAccount InvestmentAccountFrom {
            get {
                return investmentAccountFrom;
            }
            set {
                investmentAccountFrom = value;
            }
        }
        
        /// <summary>
        /// Get or set UsProductType field value
        /// (United States Product Identifier, Default: NORMAL)
        /// </summary>
        public UsProductEnum UsProductType {
            get {
                return usProductType;
            }
            set {
                usProductType = value;
            }
        }
        
        /// <summary>
        /// Get or set Checking field value
        /// (Supports direct deposit or payroll deduction,
        /// Mandatory)
        /// </summary>
        public bool Checking {
            get {
                return checking;
            }
            set {
                checking = value;
            }
        }
        
        /// <summary>
        /// Get or set ServiceStatus field value
        /// (Status of the account)
        /// </summary>
        public ServiceStatusEnum ServiceStatus {
            get {
                return serviceStatus;
            }
            set {
                serviceStatus = value;
            }
        }
        
        /// <summary>
        /// Get or set InvestmentAccountType field value
        /// </summary>
        public InvestmentAccountEnum InvestmentAccountType {
            get {
                return investmentAccountType;
            }
            set {
                investmentAccountType = value;
                investmentAccountTypeSet = true;
            }
        }
        
        /// <summary>
        /// Get or set OptionLevel field value
        /// OFX 2.0 (Margin account trading level, Optional)
        /// </summary>
        public string OptionLevel {
            get {
                return optionLevel;
            }
            set {
                optionLevel = value;
            }
        }
        
        /// <summary>
        /// Writes an XML representation of this element.
        /// </summary>
        /// <param name="writer">
        /// XMLWriter stream
        /// </param>
        /// <param name="elementName">
        /// Element name
        /// </param>
        internal void WriteXml(System.Xml.XmlTextWriter writer, string elementName) {
            writer.WriteStartElement(elementName);
            if (investmentAccountFrom != null) {
                InvestmentAccountFrom.WriteXml(writer, StringTable2.fmp(1901587757));
            }
            // The product type, Checking and ServiceStatus are always written. ServiceStatus falls
            // back to its default member when it was never set.
            writer.WriteElementString(StringTable2.fmp(1901565361), System.Enum.GetName(typeof(UsProductEnum), UsProductType));
            writer.WriteElementString(StringTable2.fmp(1901565349), InvariantFormatter.ToInvariantString(Checking));
            writer.WriteElementString(StringTable2.fmp(1901589797), System.Enum.GetName(typeof(ServiceStatusEnum), ServiceStatus));
            // Written only when a value was parsed or assigned, whatever that value is.
            if (investmentAccountTypeSet) {
                writer.WriteElementString(StringTable2.fmp(1901565266), System.Enum.GetName(typeof(InvestmentAccountEnum), InvestmentAccountType));
            }
            if (optionLevel != null) {
                writer.WriteElementString(StringTable2.fmp(1901565252), OptionLevel);
            }
            writer.WriteEndElement();
        }
    }
}
