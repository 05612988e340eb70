/*
 * Holds ten kinds of bank response aggregates, one list per kind, and converts them between an XML
 * tree and an XmlTextWriter. The node constructor sorts each direct child into a list by matching
 * its local name against a name from StringTable2.fmp. WriteBankResponses uses the same key for
 * each kind to write the lists back inside one wrapper element. The property getters create the
 * lists lazily, but the writer reads the private fields directly, so a list never touched, or set
 * to null, adds nothing to the output.
 */
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.Bank;
namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Extends AbstractResponseMessageSet. The node constructor below chains to the base's
    /// parameterless constructor implicitly, so the base never receives the node and all parsing of
    /// children happens here.
    /// </summary>
    public class BankResponseMessageSetV1 : AbstractResponseMessageSet
    {
        #region public Constructors
        /// <summary>
        /// Leaves all ten list fields null. Writing a set built this way and never filled produces
        /// only the empty wrapper element.
        /// </summary>
        public BankResponseMessageSetV1()
        {
        }
        #endregion
        /// <summary>
        /// Only the direct children of node are examined, not deeper descendants. A child whose
        /// local name matches none of the ten names is skipped without error. A repeated name adds
        /// another entry rather than replacing one. Lists keep document order, but output order is
        /// grouped by kind. Example: children matching the statement, bank mail and statement
        /// names, in that order, give StatementTransactionResponses two entries and
        /// BankMailTransactionResponses one, and writing emits both statement entries before the
        /// mail entry.
        /// </summary>
        internal BankResponseMessageSetV1(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // String.Equals here is an ordinal, case-sensitive comparison on LocalName, so a
                // namespace prefix makes no difference but a change of letter case stops the
                // match.
                if (childNode.LocalName.Equals(StringTable2.fmp(1901589671)))
                {
                    // The Add goes through the property getter so the list exists before the first
                    // entry. The whole child node is handed to the response type's own node
                    // constructor, which reads the nested content.
                    StatementTransactionResponses.Add(new StatementTransactionResponse(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589591)))
                {
                    // Each branch pairs one StringTable2.fmp key with one list. WriteBankResponses
                    // uses the same key for that kind, so a key changed in one place and not the
                    // other stops that kind from reading back what was written.
                    StatementEndTransactionResponses.Add(new StatementEndTransactionResponse(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901578442)))
                {
                    IntraTransactionResponses.Add(new IntraTransactionResponse(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901578242)))
                {
                    RecurringIntraTransactionResponses.Add(new RecurringIntraTransactionResponse(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901590028)))
                {
                    StopCheckTransactionResponses.Add(new StopCheckTransactionResponse(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901579116)))
                {
                    BankMailTransactionResponses.Add(new BankMailTransactionResponse(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589576)))
                {
                    BankMailSyncResponses.Add(new BankMailSyncResponse(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589631)))
                {
                    StopCheckSyncResponses.Add(new StopCheckSyncResponse(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589520)))
                {
                    IntraSyncResponses.Add(new IntraSyncResponse(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589506)))
                {
                    // The else-if chain stops at the first name that matches, so a child is added
                    // to at most one list.
                    RecurringIntraSyncResponses.Add(new RecurringIntraSyncResponse(childNode));
                }
            }
        }
        #region public Properties
        /// <summary>
        /// The getter builds an empty list on first read and then returns that same instance, so
        /// callers can add entries through it directly. The setter accepts null, and the next read
        /// then creates a fresh empty list.
        /// </summary>
        public List<StatementTransactionResponse> StatementTransactionResponses
        {
            get
            {
                if (this._statementTransactionResponses == null)
                {
                    this._statementTransactionResponses = new List<StatementTransactionResponse>();
                }
                return this._statementTransactionResponses;
            }
               set
            {
                this._statementTransactionResponses = value;
            }
        }

        /// <summary>
        /// Lazily created like the other lists. WriteBankResponses writes its entries with
        /// WriteStatementEndTransactionResponse, second after the statement responses.
        /// </summary>
        public List<StatementEndTransactionResponse> StatementEndTransactionResponses
        {
            get
            {
                if (this._statementEndTransactionResponses == null)
                {
                    this._statementEndTransactionResponses = new List<StatementEndTransactionResponse>();
                }
                return this._statementEndTransactionResponses;
            }
               set
            {
                this._statementEndTransactionResponses = value;
            }
        }

        /// <summary>
        /// Lazily created. Entries are written with WriteIntraTransactionResponseXml, third in the
        /// output order.
        /// </summary>
        public List<IntraTransactionResponse> IntraTransactionResponses
        {
            get
            {
                if (this._intraTransactionResponses == null)
                {
                    this._intraTransactionResponses = new List<IntraTransactionResponse>();
                }
                return this._intraTransactionResponses;
            }
               set
            {
                this._intraTransactionResponses = value;
            }
        }

        /// <summary>
        /// Lazily created. Entries are written with WriteRecurringIntraTransactionResponse, fourth
        /// in the output order.
        /// </summary>
        public List<RecurringIntraTransactionResponse> RecurringIntraTransactionResponses
        {
            get
            {
                if (this._recurringIntraTransactionResponses == null)
                {
                    this._recurringIntraTransactionResponses = new List<RecurringIntraTransactionResponse>();
                }
                return this._recurringIntraTransactionResponses;
            }
               set
            {
                this._recurringIntraTransactionResponses = value;
            }
        }

        /// <summary>
        /// Lazily created. Entries are written with WriteXmlElement, fifth in the output order.
        /// </summary>
        public List<StopCheckTransactionResponse> StopCheckTransactionResponses
        {
            get
            {
                if (this._stopCheckTransactionResponses == null)
                {
                    this._stopCheckTransactionResponses = new List<StopCheckTransactionResponse>();
                }
                return this._stopCheckTransactionResponses;
            }
               set
            {
                this._stopCheckTransactionResponses = value;
            }
        }

        /// <summary>
        /// Lazily created. Entries are written with WriteBankMailTransactionResponse, sixth in the
        /// output order, after all transaction kinds except the sync ones.
        /// </summary>
        public List<BankMailTransactionResponse> BankMailTransactionResponses
        {
            get
            {
                if (this._bankMailTransactionResponses == null)
                {
                    this._bankMailTransactionResponses = new List<BankMailTransactionResponse>();
                }
                return this._bankMailTransactionResponses;
            }
               set
            {
                this._bankMailTransactionResponses = value;
            }
        }

        /// <summary>
        /// Lazily created. It is the first of the four sync lists in the output order.
        /// </summary>
        public List<BankMailSyncResponse> BankMailSyncResponses
        {
            get
            {
                if (this._bankMailSyncResponses == null)
                {
                    this._bankMailSyncResponses = new List<BankMailSyncResponse>();
                }
                return this._bankMailSyncResponses;
            }
               set
            {
                this._bankMailSyncResponses = value;
            }
        }

        /// <summary>
        /// Lazily created. Entries are written with WriteXmlElement, like the stop check
        /// transaction entries, under their own name key.
        /// </summary>
        public List<StopCheckSyncResponse> StopCheckSyncResponses
        {
            get
            {
                if (this._stopCheckSyncResponses == null)
                {
                    this._stopCheckSyncResponses = new List<StopCheckSyncResponse>();
                }
                return this._stopCheckSyncResponses;
            }
               set
            {
                this._stopCheckSyncResponses = value;
            }
        }

        /// <summary>
        /// Lazily created. Entries are written with WriteIntraSyncResponseXml, ninth in the output
        /// order.
        /// </summary>
        public List<IntraSyncResponse> IntraSyncResponses
        {
            get
            {
                if (this._intraSyncResponses == null)
                {
                    this._intraSyncResponses = new List<IntraSyncResponse>();
                }
                return this._intraSyncResponses;
            }
               set
            {
                this._intraSyncResponses = value;
            }
        }

        /// <summary>
        /// Lazily created. It is the last list WriteBankResponses writes before closing the
        /// wrapper.
        /// </summary>
        public List<RecurringIntraSyncResponse> RecurringIntraSyncResponses
        {
            get
            {
                if (this._recurringIntraSyncResponses == null)
                {
                    this._recurringIntraSyncResponses = new List<RecurringIntraSyncResponse>();
                }
                return this._recurringIntraSyncResponses;
            }
               set
            {
                this._recurringIntraSyncResponses = value;
            }
        }
        #endregion
        #region internal methods
        /// <summary>
        /// Opens an element named localName and writes each non-empty list in this fixed order:
        /// statement, statement end, intra, recurring intra, stop check and bank mail transaction
        /// responses, then the bank mail, stop check, intra and recurring intra sync responses. It
        /// then closes the element. The caller must pass a writer positioned where a child element
        /// is allowed.
        /// </summary>
        internal void WriteBankResponses(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            // The null test is needed because the field stays null until its getter or setter
            // runs. Reading the field instead of the property means writing never allocates a
            // list. An empty list writes nothing, the same as null.
            if (this._statementTransactionResponses != null && this._statementTransactionResponses.Count > 0)
            {
                foreach (StatementTransactionResponse statementTransactionResponse in this._statementTransactionResponses)
                {
                    // Each entry receives the same name key that the node constructor matched for
                    // this kind, which keeps reading and writing symmetric for the element name.
                    statementTransactionResponse.WriteStatementTransactionResponse(writer, StringTable2.fmp(1901589671));
                }
            }
            if (this._statementEndTransactionResponses != null && this._statementEndTransactionResponses.Count > 0)
            {
                foreach (StatementEndTransactionResponse statementEndTransactionResponse in this._statementEndTransactionResponses)
                {
                    statementEndTransactionResponse.WriteStatementEndTransactionResponse(writer, StringTable2.fmp(1901589591));
                }
            }
            if (this._intraTransactionResponses != null && this._intraTransactionResponses.Count > 0)
            {
                foreach (IntraTransactionResponse intraTransactionResponse in this._intraTransactionResponses)
                {
                    intraTransactionResponse.WriteIntraTransactionResponseXml(writer, StringTable2.fmp(1901578442));
                }
            }
            if (this._recurringIntraTransactionResponses != null && this._recurringIntraTransactionResponses.Count > 0)
            {
                foreach (RecurringIntraTransactionResponse recurringIntraTransactionResponse in this._recurringIntraTransactionResponses)
                {
                    recurringIntraTransactionResponse.WriteRecurringIntraTransactionResponse(writer, StringTable2.fmp(1901578242));
                }
            }
            if (this._stopCheckTransactionResponses != null && this._stopCheckTransactionResponses.Count > 0)
            {
                foreach (StopCheckTransactionResponse stopCheckTransactionResponse in this._stopCheckTransactionResponses)
                {
                    // Stop check entries are written through a method named WriteXmlElement rather
                    // than a kind-specific name. Only the name key passed in distinguishes them
                    // from the stop check sync entries.
                    stopCheckTransactionResponse.WriteXmlElement(writer, StringTable2.fmp(1901590028));
                }
            }
            if (this._bankMailTransactionResponses != null && this._bankMailTransactionResponses.Count > 0)
            {
                foreach (BankMailTransactionResponse bankMailTransactionResponse in this._bankMailTransactionResponses)
                {
                    bankMailTransactionResponse.WriteBankMailTransactionResponse(writer, StringTable2.fmp(1901579116));
                }
            }
            if (this._bankMailSyncResponses != null && this._bankMailSyncResponses.Count > 0)
            {
                foreach (BankMailSyncResponse bankMailSyncResponse in this._bankMailSyncResponses)
                {
                    bankMailSyncResponse.WriteBankMailSyncResponse(writer, StringTable2.fmp(1901589576));
                }
            }
            if (this._stopCheckSyncResponses != null && this._stopCheckSyncResponses.Count > 0)
            {
                foreach (StopCheckSyncResponse stopCheckSyncResponse in this._stopCheckSyncResponses)
                {
                    stopCheckSyncResponse.WriteXmlElement(writer, StringTable2.fmp(1901589631));
                }
            }
            if (this._intraSyncResponses != null && this._intraSyncResponses.Count > 0)
            {
                foreach (IntraSyncResponse intraSyncResponse in this._intraSyncResponses)
                {
                    intraSyncResponse.WriteIntraSyncResponseXml(writer, StringTable2.fmp(1901589520));
                }
            }
            if (this._recurringIntraSyncResponses != null && this._recurringIntraSyncResponses.Count > 0)
            {
                foreach (RecurringIntraSyncResponse recurringIntraSyncResponse in this._recurringIntraSyncResponses)
                {
                    recurringIntraSyncResponse.WriteRecurringIntraSyncResponse(writer, StringTable2.fmp(1901589506));
                }
            }
            // Closes the wrapper opened at the start. If an entry's writer throws, this line is
            // not reached and the wrapper stays open on the writer.
            writer.WriteEndElement();
        }
        #endregion
        #region private fields
        /// <summary>
        /// Backing fields for the ten lists. Each stays null until its getter is read or its setter
        /// is called.
        /// </summary>
        private List<StatementTransactionResponse> _statementTransactionResponses;
        private List<StatementEndTransactionResponse> _statementEndTransactionResponses;
        private List<IntraTransactionResponse> _intraTransactionResponses;
        private List<RecurringIntraTransactionResponse> _recurringIntraTransactionResponses;
        private List<StopCheckTransactionResponse> _stopCheckTransactionResponses;
        private List<BankMailTransactionResponse> _bankMailTransactionResponses;
        private List<BankMailSyncResponse> _bankMailSyncResponses;
        private List<StopCheckSyncResponse> _stopCheckSyncResponses;
        private List<IntraSyncResponse> _intraSyncResponses;
        private List<RecurringIntraSyncResponse> _recurringIntraSyncResponses;
        #endregion
    }
}
