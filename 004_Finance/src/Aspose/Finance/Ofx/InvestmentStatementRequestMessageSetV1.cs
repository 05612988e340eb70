/*
 * Collects the four kinds of investment request that can sit inside one request message set
 * element, and converts them to and from XML. The node constructor walks the direct children and
 * appends each recognised child to one of four lists, built by that kind's own node constructor,
 * ignoring anything else. The list properties create their list on first read, so callers and the
 * constructor can add without a null check. WriteXml reads the fields directly and writes every
 * entry back out, one kind after another, inside a single element named by the caller.
 */
namespace Aspose.Finance.Ofx {
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Acts as a container for binding an XML node into respective object space for investment statements
    /// </summary>
    public class InvestmentStatementRequestMessageSetV1 : AbstractRequestMessageSet {
        
        /// <summary>
        /// Stays null until the property getter is first read; WriteXml treats null and empty alike
        /// and writes nothing for it.
        /// </summary>
        private System.Collections.Generic.List<Investment.InvestmentStatementTransactionRequest> transactionRequests;
        
        private System.Collections.Generic.List<Investment.InvestmentStatementEndTransactionRequest> endTransactionRequests;
        
        private System.Collections.Generic.List<Investment.InvestmentMailTransactionRequest> mailTransactionRequests;
        
        private System.Collections.Generic.List<Investment.InvestmentMailSyncRequest> mailSyncRequests;

        /// <summary>
        /// Initializes a new instance of the InvestmentStatementRequestMessageSetV1 class.
        /// </summary>
        public InvestmentStatementRequestMessageSetV1() {
        }
        
        /// <summary>
        /// Initializes a new instance of the InvestmentStatementRequestMessageSetV1 class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal InvestmentStatementRequestMessageSetV1(System.Xml.XmlNode node) {
            // Each child lands in at most one list, and entries keep their document order within
            // that list. The relative order between different kinds is not kept: for example,
            // children in the order transaction, mail sync, transaction fill the transaction list
            // with two entries and the mail sync list with one.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901565302))) {
                    // Reading the property here is what allocates the list on the first matching
                    // child, so a node with no such children leaves the field null.
                    InvestmentStatementTransactionRequests.Add(new Investment.InvestmentStatementTransactionRequest(subNode));
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901565291))) {
                        InvestmentStatementEndTransactionRequests.Add(new Investment.InvestmentStatementEndTransactionRequest(subNode));
                    }
                    else {
                        if (subNode.LocalName.Equals(StringTable2.fmp(1901587679))) {
                            InvestmentMailTransactionRequests.Add(new Investment.InvestmentMailTransactionRequest(subNode));
                        }
                        else {
                            if (subNode.LocalName.Equals(StringTable2.fmp(1901565185))) {
                                InvestmentMailSyncRequests.Add(new Investment.InvestmentMailSyncRequest(subNode));
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set InvestmentStatementTransactionRequests field
        /// collection
        /// </summary>
        public System.Collections.Generic.List<Investment.InvestmentStatementTransactionRequest> InvestmentStatementTransactionRequests {
            get {
                // Lazy creation means this getter never returns null. Even after the setter stores
                // null, the next read replaces it with a new empty list.
                if ((transactionRequests == null)) {
                    transactionRequests = new System.Collections.Generic.List<Investment.InvestmentStatementTransactionRequest>();
                }
                return transactionRequests;
            }
            set {
                // Stores the caller's list object itself, so later changes the caller makes to
                // that list show up in what WriteXml writes.
                transactionRequests = value;
            }
        }
        
        /// <summary>
        /// Get or set InvestmentStatementEndTransactionRequests field
        /// collection
        /// </summary>
        public System.Collections.Generic.List<Investment.InvestmentStatementEndTransactionRequest> InvestmentStatementEndTransactionRequests {
            get {
                if ((endTransactionRequests == null)) {
                    endTransactionRequests = new System.Collections.Generic.List<Investment.InvestmentStatementEndTransactionRequest>();
                }
                return endTransactionRequests;
            }
            set {
                endTransactionRequests = value;
            }
        }
        
        /// <summary>
        /// Get or set InvestmentMailTransactionRequests field
        /// collection
        /// </summary>
        public System.Collections.Generic.List<Investment.InvestmentMailTransactionRequest> InvestmentMailTransactionRequests {
            get {
                if ((mailTransactionRequests == null)) {
                    mailTransactionRequests = new System.Collections.Generic.List<Investment.InvestmentMailTransactionRequest>();
                }
                return mailTransactionRequests;
            }
            set {
                mailTransactionRequests = value;
            }
        }
        
        /// <summary>
        /// Get or set InvestmentMailSyncRequests field collection
        /// </summary>
        public System.Collections.Generic.List<Investment.InvestmentMailSyncRequest> InvestmentMailSyncRequests {
            get {
                if ((mailSyncRequests == null)) {
                    mailSyncRequests = new System.Collections.Generic.List<Investment.InvestmentMailSyncRequest>();
                }
                return mailSyncRequests;
            }
            set {
                mailSyncRequests = value;
            }
        }
        
        /// <summary>
        /// Creates a new XML representation of this ofx.
        /// </summary>
        /// <param name="writer">
        /// XML writer
        /// </param>
        /// <param name="elementName">
        /// element name
        /// </param>
        internal void WriteXml(System.Xml.XmlTextWriter writer, string elementName) {
            writer.WriteStartElement(elementName);
            // Checks the field rather than the property so that writing does not allocate an empty
            // list; a null list and an empty list both produce no child elements.
            if (((transactionRequests != null) 
                        && (transactionRequests.Count > 0))) {
                // All transaction requests are written before any end transaction, mail or mail
                // sync request. Following the earlier example, the output holds both transaction
                // requests first and the mail sync request last.
                foreach (Investment.InvestmentStatementTransactionRequest subNode in transactionRequests) {
                    subNode.WriteXml(writer, StringTable2.fmp(1901565302));
                }
            }
            if (((endTransactionRequests != null) 
                        && (endTransactionRequests.Count > 0))) {
                foreach (Investment.InvestmentStatementEndTransactionRequest subNode in endTransactionRequests) {
                    subNode.WriteXml(writer, StringTable2.fmp(1901565291));
                }
            }
            if (((mailTransactionRequests != null) 
                        && (mailTransactionRequests.Count > 0))) {
                foreach (Investment.InvestmentMailTransactionRequest subNode in mailTransactionRequests) {
                    // The mail and mail sync kinds are written through their own differently named
                    // methods; each call gets the same element name that the constructor matches
                    // when reading.
                    subNode.WriteMailTransactionRequest(writer, StringTable2.fmp(1901587679));
                }
            }
            if (((mailSyncRequests != null) 
                        && (mailSyncRequests.Count > 0))) {
                foreach (Investment.InvestmentMailSyncRequest subNode in mailSyncRequests) {
                    subNode.WriteMailSyncRequest(writer, StringTable2.fmp(1901565185));
                }
            }
            // Closes the element opened at the start; with all four lists empty the output is just
            // an empty element of the given name.
            writer.WriteEndElement();
        }
    }
}
