/*
 * Groups the loan response messages of one message set and converts them between XML and five
 * typed lists, one list per response kind. The internal constructor routes each child element into
 * a list by its tag name, and SerializeResponses writes every stored response back under the
 * matching tag by calling that response's own writer. The property getters create lists on demand,
 * so callers always get a usable list. The fields themselves stay null until touched, and the
 * writer skips any list that is null or empty. No limit is placed on how many responses of one
 * kind are held.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.Loan;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// A LoanResponseMessageSetV1 collects all the individual response message elements and
    /// contains at most one of each element type.
    /// </summary>
    public class LoanResponseMessageSetV1 : AbstractResponseMessageSet
    {
        #region Properties

        /// <summary>
        /// Loan statement response.
        /// </summary>
        public List<LoanStatementTransactionResponse> LoanStatementTransactionResponses
        {
            get
            {
                // First read creates and keeps an empty list, so code can call Add without a null
                // check. A later read returns that same list object.
                if (_loanStatementTransactionResponses == null)
                {
                    _loanStatementTransactionResponses = new List<LoanStatementTransactionResponse>();
                }
                return _loanStatementTransactionResponses;
            }
            // Stores the caller's list by reference. Assigning null makes the writer skip this
            // kind, and the next read through the getter replaces the null with a new empty list.
            set
            {
                _loanStatementTransactionResponses = value;
            }
        }

        /// <summary>
        /// Amortization transaction response.
        /// </summary>
        public List<AmortizationTransactionResponse> AmortizationTransactionResponses
        {
            // Same lazy pattern as the other list properties: the list is created on the first
            // read and reused afterwards.
            get {
                if (_amortizationTransactionResponses == null)
                {
                    _amortizationTransactionResponses = new List<AmortizationTransactionResponse>();
                }
                return _amortizationTransactionResponses;
            }
            set
            {
                _amortizationTransactionResponses = value;
            }
        }

        /// <summary>
        /// Get/set the LoanStatementEndTransactionResponses.
        /// </summary>
        public List<LoanStatementEndTransactionResponse> LoanStatementEndTransactionResponses
        {
            get {
                if (_loanStatementEndTransactionResponses == null)
                {
                    _loanStatementEndTransactionResponses = new List<LoanStatementEndTransactionResponse>();
                }
                return _loanStatementEndTransactionResponses;
            }
            set
            {
                _loanStatementEndTransactionResponses = value;
            }
        }

        /// <summary>
        /// Get/set the LoanMailTransactionResponses.
        /// </summary>
        public List<LoanMailTransactionResponse> LoanMailTransactionResponses
        {
            get {
                if (_loanMailTransactionResponses == null)
                {
                    _loanMailTransactionResponses = new List<LoanMailTransactionResponse>();
                }
                return _loanMailTransactionResponses;
            }
            set
            {
                _loanMailTransactionResponses = value;
            }
        }

        /// <summary>
        /// Get/set the LoanMailSyncResponses.
        /// </summary>
        public List<LoanMailSyncResponse> LoanMailSyncResponses
        {
            get {
                if (_loanMailSyncResponses == null)
                {
                    _loanMailSyncResponses = new List<LoanMailSyncResponse>();
                }
                return _loanMailSyncResponses;
            }
            set
            {
                _loanMailSyncResponses = value;
            }
        }
        #endregion /*PROPERTIES*/


        /// <summary>
        /// These fields are filled only through the properties, including during parsing, so a kind
        /// that never appeared in the input stays null.
        /// </summary>
        private List<LoanStatementTransactionResponse> _loanStatementTransactionResponses;
        private List<AmortizationTransactionResponse> _amortizationTransactionResponses;
        private List<LoanStatementEndTransactionResponse> _loanStatementEndTransactionResponses;
        private List<LoanMailTransactionResponse> _loanMailTransactionResponses;
        private List<LoanMailSyncResponse> _loanMailSyncResponses;

        #region Ctors

        /// <summary>
        /// Creates new default LoanResponseMessageSetV1
        /// </summary>
        public LoanResponseMessageSetV1()
            : base() { }
        #endregion /*CTORS*/

        /// <summary>
        /// Parses an XML element and creates a new instance of LoanResponseMessageSetV1.
        /// </summary>
        /// <param name="node">The node to parse from.</param>
        internal LoanResponseMessageSetV1(XmlNode node)
        {
            // There is no base initialiser here, so the base class's parameterless constructor
            // runs before this loop. Tag matching is exact and case-sensitive on LocalName, and
            // children with other names are silently dropped.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(("LOANSTMTTRNRS")))
                {
                    // The response type parses its own subtree from the child node. Any exception
                    // it throws is not caught and ends construction of the whole set.
                    LoanStatementTransactionResponses.Add(new LoanStatementTransactionResponse(child));
                }
                else if (child.LocalName.Equals(("AMRTGTRNRS")))
                {
                    AmortizationTransactionResponses.Add(new AmortizationTransactionResponse(child));
                }
                else if (child.LocalName.Equals(("LOANSTMTENDTRNRS")))
                {
                    LoanStatementEndTransactionResponses.Add(new LoanStatementEndTransactionResponse(child));
                }
                else if (child.LocalName.Equals(("LOANMAILTRNRS")))
                {
                    LoanMailTransactionResponses.Add(new LoanMailTransactionResponse(child));
                }
                else if (child.LocalName.Equals(("LOANMAILSYNCRS")))
                {
                    // Responses of one kind keep their document order within their list. For
                    // example, two LOANMAILSYNCRS children are stored as items 0 and 1 in the
                    // order they appeared.
                    LoanMailSyncResponses.Add(new LoanMailSyncResponse(child));
                }
            }
        }

        #region Writer

        /// <summary>
        /// Write this istance as a XML elelemnt.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="name">The name to use as the tagname when writing.</param>
        internal void SerializeResponses(XmlTextWriter writer, string name)
        {
            // Responses are written grouped by kind in this fixed sequence, not in the order they
            // were parsed. For example, input with LOANMAILSYNCRS before LOANSTMTTRNRS comes back
            // out with LOANSTMTTRNRS first.
            writer.WriteStartElement(name);
            {
                // Reads the field rather than the property, so writing never creates empty lists.
                // A null or empty list adds no child elements.
                if (_loanStatementTransactionResponses != null && _loanStatementTransactionResponses.Count > 0)
                {
                    foreach (LoanStatementTransactionResponse response in _loanStatementTransactionResponses)
                    {
                        response.WriteXml(writer, ("LOANSTMTTRNRS"));
                    }
                }

                if (_amortizationTransactionResponses != null && _amortizationTransactionResponses.Count > 0)
                {
                    foreach (AmortizationTransactionResponse response in _amortizationTransactionResponses)
                    {
                        // The writer method names differ between response types. Each call passes
                        // the same tag the constructor matches, which keeps writing and parsing
                        // symmetric.
                        response.WriteAmortizationTransactionResponse(writer, ("AMRTGTRNRS"));
                    }
                }

                if (_loanStatementEndTransactionResponses != null && _loanStatementEndTransactionResponses.Count > 0)
                {
                    foreach (LoanStatementEndTransactionResponse response in _loanStatementEndTransactionResponses)
                    {
                        response.WriteXml(writer, ("LOANSTMTENDTRNRS"));
                    }
                }

                if (_loanMailTransactionResponses != null && _loanMailTransactionResponses.Count > 0)
                {
                    foreach (LoanMailTransactionResponse response in _loanMailTransactionResponses)
                    {
                        response.WriteLoanMailTransactionResponse(writer, ("LOANMAILTRNRS"));
                    }
                }

                if (_loanMailSyncResponses != null && _loanMailSyncResponses.Count > 0)
                {
                    foreach (LoanMailSyncResponse response in _loanMailSyncResponses)
                    {
                        response.WriteLoanMailSyncResponse(writer, ("LOANMAILSYNCRS"));
                    }
                }
            }
            // Closes the set's element. If every list is empty, the output is just an empty
            // element named by the caller.
            writer.WriteEndElement();
        }
        #endregion /*WRITER*/
    }
}
