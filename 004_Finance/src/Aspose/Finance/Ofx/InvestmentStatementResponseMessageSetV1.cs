/*
 * Collects the four kinds of investment response that can appear inside one response message set
 * element, and converts them to and from XML. Parsing walks the node's direct children, builds
 * each recognised child with its own node constructor, appends it to the matching list, and skips
 * unknown names. Each list is created lazily by its property getter, and the constructor relies on
 * that for its Add calls. Writing goes through the fields so nothing is allocated, and emits each
 * list's entries in turn inside one element whose name the caller passes.
 */
namespace Aspose.Finance.Ofx {
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Acts as a container for binding an XML node into respective investment statement response object space
    /// </summary>
    public class InvestmentStatementResponseMessageSetV1 : AbstractResponseMessageSet {
        
        /// <summary>
        /// Left null until the getter is read, so a parsed node without matching children keeps
        /// this field null, and WriteXml writes none of these entries.
        /// </summary>
        private System.Collections.Generic.List<Investment.InvestmentStatementTransactionResponse> transactionResponses;
        
        private System.Collections.Generic.List<Investment.InvestmentStatementEndTransactionResponse> endTransactionResponses;
        
        private System.Collections.Generic.List<Investment.InvestmentMailTransactionResponse> mailTransactionResponses;
        
        private System.Collections.Generic.List<Investment.InvestmentMailSyncResponse> mailSyncResponses;

        /// <summary>
        /// Initializes a new instance of the InvestmentStatementResponseMessageSetV1 class.
        /// </summary>
        public InvestmentStatementResponseMessageSetV1() {
        }
        
        /// <summary>
        /// Initializes a new instance of the InvestmentStatementResponseMessageSetV1 class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal InvestmentStatementResponseMessageSetV1(System.Xml.XmlNode node) {
            // A repeated child name adds another entry instead of overwriting, so any number of
            // responses of each kind can be read. Entries keep their document order within a kind
            // but are split apart from other kinds.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901565237))) {
                    // Going through the property ensures the list exists before Add; using the
                    // field here instead would throw on the first matching child.
                    InvestmentStatementTransactionResponses.Add(new Investment.InvestmentStatementTransactionResponse(subNode));
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901565222))) {
                        InvestmentStatementEndTransactionResponses.Add(new Investment.InvestmentStatementEndTransactionResponse(subNode));
                    }
                    else {
                        if (subNode.LocalName.Equals(StringTable2.fmp(1901587696))) {
                            InvestmentMailTransactionResponses.Add(new Investment.InvestmentMailTransactionResponse(subNode));
                        }
                        else {
                            if (subNode.LocalName.Equals(StringTable2.fmp(1901565148))) {
                                InvestmentMailSyncResponses.Add(new Investment.InvestmentMailSyncResponse(subNode));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set InvestmentStatementTransactionResponses field
        /// collection
        /// </summary>
        public System.Collections.Generic.List<Investment.InvestmentStatementTransactionResponse> InvestmentStatementTransactionResponses {
            get {
                // Because the getter fills in a missing list, a caller can always add to the
                // returned list and see it written later; the list it returns is the same object
                // stored in the field.
                if ((transactionResponses == null)) {
                    transactionResponses = new System.Collections.Generic.List<Investment.InvestmentStatementTransactionResponse>();
                }
                return transactionResponses;
            }
            set {
                // Accepts null; the following get then hands back a new empty list rather than
                // null.
                transactionResponses = value;
            }
        }
        
        /// <summary>
        /// Get or set InvestmentStatementEndTransactionResponses field
        /// collection
        /// </summary>
        public System.Collections.Generic.List<Investment.InvestmentStatementEndTransactionResponse> InvestmentStatementEndTransactionResponses {
            get {
                if ((endTransactionResponses == null)) {
                    endTransactionResponses = new System.Collections.Generic.List<Investment.InvestmentStatementEndTransactionResponse>();
                }
                return endTransactionResponses;
            }
            set {
                endTransactionResponses = value;
            }
        }
        
        /// <summary>
        /// Get or set InvestmentMailTransactionResponses field
        /// collection
        /// </summary>
        public System.Collections.Generic.List<Investment.InvestmentMailTransactionResponse> InvestmentMailTransactionResponses {
            get {
                if ((mailTransactionResponses == null)) {
                    mailTransactionResponses = new System.Collections.Generic.List<Investment.InvestmentMailTransactionResponse>();
                }
                return mailTransactionResponses;
            }
            set {
                mailTransactionResponses = value;
            }
        }
        
        /// <summary>
        /// Get or set InvestmentMailSyncResponses field collection
        /// </summary>
        public System.Collections.Generic.List<Investment.InvestmentMailSyncResponse> InvestmentMailSyncResponses {
            get {
                if ((mailSyncResponses == null)) {
                    mailSyncResponses = new System.Collections.Generic.List<Investment.InvestmentMailSyncResponse>();
                }
                return mailSyncResponses;
            }
            set {
                mailSyncResponses = value;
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
            writer.WriteStartElement(elementName);
            // The count test only avoids entering an empty loop, since a foreach over an empty
            // list writes nothing anyway. The null test matters because the field may never have
            // been created.
            if (((transactionResponses != null) 
                        && (transactionResponses.Count > 0))) {
                // Output order is fixed by kind: transaction responses first, then end transaction
                // responses, then mail transaction responses, then mail sync responses. For
                // example, an input of mail sync then transaction response comes back out as
                // transaction response then mail sync.
                foreach (Investment.InvestmentStatementTransactionResponse subNode in transactionResponses) {
                    subNode.WriteXml(writer, StringTable2.fmp(1901565237));
                }
            }
            if (((endTransactionResponses != null) 
                        && (endTransactionResponses.Count > 0))) {
                foreach (Investment.InvestmentStatementEndTransactionResponse subNode in endTransactionResponses) {
                    subNode.WriteXml(writer, StringTable2.fmp(1901565222));
                }
            }
            if (((mailTransactionResponses != null) 
                        && (mailTransactionResponses.Count > 0))) {
                foreach (Investment.InvestmentMailTransactionResponse subNode in mailTransactionResponses) {
                    // The mail kinds expose their own write methods, and each is passed the same
                    // element name the constructor matches when reading, so a written set reads
                    // back into the same lists.
                    subNode.WriteMailTransactionResponse(writer, StringTable2.fmp(1901587696));
                }
            }
            if (((mailSyncResponses != null) 
                        && (mailSyncResponses.Count > 0))) {
                foreach (Investment.InvestmentMailSyncResponse subNode in mailSyncResponses) {
                    subNode.WriteMailSyncResponse(writer, StringTable2.fmp(1901565148));
                }
            }
            // Must follow all four loops so that every response is nested inside the set element.
            writer.WriteEndElement();
        }
    }
}
