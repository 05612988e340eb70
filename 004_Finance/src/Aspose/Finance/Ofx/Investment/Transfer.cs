/*
 * Holds one transfer entry of an investment transaction and converts it to and from XML. The
 * internal constructor first hands the node to the base constructor. It then walks the node's
 * direct children and fills one property per recognised element name, parsing enum values from
 * their member names and skipping any child it does not recognise. WriteXml goes the other way: it
 * opens the element, lets WriteInvestmentTransaction write first, and then emits this class's
 * fields in a fixed order. Null strings and objects are skipped, and the 401k source is skipped
 * unless it was assigned, but three enum fields are always written.
 */
namespace Aspose.Finance.Ofx.Investment {
    
    
    /// <summary>
    /// Encapsulates transfer instructions entity
    /// See user's guide section A.35 page 199 for details
    /// </summary>
    public class Transfer : AbstractInvestmentTransaction {
        
        /// <summary>
        /// Null until a matching child is read or the property is set; while it stays null WriteXml
        /// leaves the element out.
        /// </summary>
        private SecurityId securityId;
        
        /// <summary>
        /// An enum field has no null state, so if nothing assigns it, it keeps the enum's default
        /// value, and WriteXml still writes that value.
        /// </summary>
        private SubAccountEnum subAccountSecurity;
        
        /// <summary>
        /// Stored as the raw element text with no numeric parsing or validation, like the other
        /// string fields of this class.
        /// </summary>
        private string units;
        
        private InOutEnum transferAction;
        
        private PositionTypeEnum positionType;
        
        private InvestmentAccount investmentAccountFrom;
        
        private string averageCostBasis;
        
        private string unitPrice;
        
        private string purchaseDate;
        
        private Investment401kSourceEnum investment401kSource;
        
        /// <summary>
        /// Set to true only by the Investment401kSource setter, which the constructor also goes
        /// through. A value-type field cannot be null, so this flag is how WriteXml tells an
        /// assigned source from the enum default.
        /// </summary>
        private bool investment401kSourceSet;
        
        /// <summary>
        /// Initializes a new instance of the Transfer class.
        /// </summary>
        public Transfer() {
        }
        
        /// <summary>
        /// Initializes a new instance of the Transfer class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal Transfer(System.Xml.XmlNode node) : 
                base(node) {
            // Only direct children are visited, and the if/else chain stops at the first name that
            // matches. A child that matches no name is ignored. If a name appears twice, the later
            // child overwrites the value taken from the earlier one.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901585022))) {
                    SecurityId = new SecurityId(subNode);
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901584902))) {
                        // System.Enum.Parse matches the member name case-sensitively and throws
                        // ArgumentException when the text is empty or names no member, so the
                        // whole constructor fails on such input.
                        SubAccountSecurity = ((SubAccountEnum)(System.Enum.Parse(typeof(SubAccountEnum), subNode.InnerText)));
                    }
                    else {
                        if (subNode.LocalName.Equals(StringTable2.fmp(1901584922))) {
                            // InnerText joins the text of all descendants, so even a child with
                            // nested markup yields one flat string here.
                            Units = subNode.InnerText;
                        }
                        else {
                            if (subNode.LocalName.Equals(StringTable2.fmp(1901565483))) {
                                TransferAction = ((InOutEnum)(System.Enum.Parse(typeof(InOutEnum), subNode.InnerText)));
                            }
                            else {
                                if (subNode.LocalName.Equals(StringTable2.fmp(1901587398))) {
                                    PositionType = ((PositionTypeEnum)(System.Enum.Parse(typeof(PositionTypeEnum), subNode.InnerText)));
                                }
                                else {
                                    if (subNode.LocalName.Equals(StringTable2.fmp(1901587757))) {
                                        // The nested account is built by its own node constructor,
                                        // which walks that child's elements the same way.
                                        InvestmentAccountFrom = new InvestmentAccount(subNode);
                                    }
                                    else {
                                        if (subNode.LocalName.Equals(StringTable2.fmp(1901587427))) {
                                            AverageCostBasis = subNode.InnerText;
                                        }
                                        else {
                                            if (subNode.LocalName.Equals(StringTable2.fmp(1901587840))) {
                                                UnitPrice = subNode.InnerText;
                                            }
                                            else {
                                                if (subNode.LocalName.Equals(StringTable2.fmp(1901565402))) {
                                                    PurchaseDate = subNode.InnerText;
                                                }
                                                else {
                                                    if (subNode.LocalName.Equals(StringTable2.fmp(1901588470))) {
                                                        // Assigning through the property rather than the
                                                        // field also raises investment401kSourceSet, so a
                                                        // parsed value is written back out by WriteXml.
                                                        Investment401kSource = ((Investment401kSourceEnum)(System.Enum.Parse(typeof(Investment401kSourceEnum), subNode.InnerText)));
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
            }
        }
        
        public SecurityId SecurityId {
            get {
                return securityId;
            }
            set {
                securityId = value;
            }
        }
        
        public SubAccountEnum SubAccountSecurity {
            get {
                return subAccountSecurity;
            }
            set {
                subAccountSecurity = value;
            }
        }
        
        public string Units {
            get {
                return units;
            }
            set {
                units = value;
            }
        }
        
        public InOutEnum TransferAction {
            get {
                return transferAction;
            }
            set {
                transferAction = value;
            }
        }
        
        public PositionTypeEnum PositionType {
            get {
                return positionType;
            }
            set {
                positionType = value;
            }
        }
        
        public InvestmentAccount InvestmentAccountFrom {
            get {
                return investmentAccountFrom;
            }
            set {
                investmentAccountFrom = value;
            }
        }
        
        public string AverageCostBasis {
            get {
                return averageCostBasis;
            }
            set {
                averageCostBasis = value;
            }
        }
        
        public string UnitPrice {
            get {
                return unitPrice;
            }
            set {
                unitPrice = value;
            }
        }
        
        public string PurchaseDate {
            get {
                return purchaseDate;
            }
            set {
                purchaseDate = value;
            }
        }
        
        public Investment401kSourceEnum Investment401kSource {
            get {
                return investment401kSource;
            }
            // Any assignment marks the value as present, including the enum's default member, and
            // nothing in this class clears the flag again.
            set {
                investment401kSource = value;
                investment401kSourceSet = true;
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
            // The caller supplies the element name; everything written below is nested inside this
            // element until WriteEndElement closes it.
            writer.WriteStartElement(elementName);
            // Called before any Transfer field, so its output comes first inside the element;
            // moving it would change the order of child elements.
            WriteInvestmentTransaction(writer);
            // The null checks read the backing fields directly, and a null value means the child
            // element is left out entirely rather than written empty.
            if (securityId != null) {
                SecurityId.WriteSecurityId(writer, StringTable2.fmp(1901585022));
            }
            // Written with no guard, so a value that was never set goes out as the enum default.
            // For example, a new Transfer() with only Units assigned still produces this element,
            // the transfer action element and the position type element.
            writer.WriteElementString(StringTable2.fmp(1901584902), System.Enum.GetName(typeof(SubAccountEnum), SubAccountSecurity));
            if (units != null) {
                writer.WriteElementString(StringTable2.fmp(1901584922), Units);
            }
            writer.WriteElementString(StringTable2.fmp(1901565483), System.Enum.GetName(typeof(InOutEnum), TransferAction));
            writer.WriteElementString(StringTable2.fmp(1901587398), System.Enum.GetName(typeof(PositionTypeEnum), PositionType));
            if (investmentAccountFrom != null) {
                InvestmentAccountFrom.WriteXml(writer, StringTable2.fmp(1901565389));
            }
            if (averageCostBasis != null) {
                writer.WriteElementString(StringTable2.fmp(1901587427), AverageCostBasis);
            }
            if (unitPrice != null) {
                writer.WriteElementString(StringTable2.fmp(1901587840), UnitPrice);
            }
            if (purchaseDate != null) {
                writer.WriteElementString(StringTable2.fmp(1901565402), PurchaseDate);
            }
            // Guarded by the flag instead of a null check. Parsing a node that has no such child
            // leaves the flag false and writes nothing, while assigning any member through the
            // property makes the element appear.
            if (investment401kSourceSet) {
                writer.WriteElementString(StringTable2.fmp(1901588470), System.Enum.GetName(typeof(Investment401kSourceEnum), Investment401kSource));
            }
            // Closes the element opened at the top; it must stay last so that every child written
            // above ends up nested inside it.
            writer.WriteEndElement();
        }
    }
}
