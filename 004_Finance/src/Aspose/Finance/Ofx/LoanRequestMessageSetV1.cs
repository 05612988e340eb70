/*
 * Groups the loan request messages of one message set and converts them between XML and five typed
 * lists. The internal constructor sorts each child element into a list by its tag name, and
 * SerializeRequests writes the lists back, each request serialising itself under its matching tag.
 * The property getters create the lists lazily, so reading a property never yields null. The
 * writer reads the fields directly and skips lists that were never created or are empty. Any
 * number of requests of one kind can be stored.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.Loan;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// A LoanRequestMessageSetV1 collects all the individual request message elements and contains at most one of each element type.
    /// </summary>
    public class LoanRequestMessageSetV1 : AbstractRequestMessageSet
    {
        #region Properties
        /// <summary>
        /// Loan statement transaction request.
        /// </summary>
        public List<LoanStatementTransactionRequest> LoanStatementTransactionRequests
        {
            get
            {
                // Lazy creation lets a caller Add straight away. After the setter stores null, the
                // next read replaces it with a fresh empty list.
                if (_loanStatementTransactionRequests == null)
                {
                    _loanStatementTransactionRequests = new List<LoanStatementTransactionRequest>();
                }
                return _loanStatementTransactionRequests;
            }
            // The assigned list is stored by reference, not copied, so later changes to the
            // caller's list show up when serialising.
            set
            {
                _loanStatementTransactionRequests = value;
            }
        }
        #endregion

        /// <summary>
        /// Amortization transfer request.
        /// </summary>
        public List<AmortizationTransactionRequest> AmortizationTransactionRequests
        {
            get
            {
                if (_amortizationTransactionRequests == null)
                {
                    _amortizationTransactionRequests = new List<AmortizationTransactionRequest>();
                }
                return _amortizationTransactionRequests;
            }
            set
            {
                _amortizationTransactionRequests = value;
            }
        }

        /// <summary>
        /// Get/set the LoanStatementEndTransactionRequests.
        /// </summary>
        public List<LoanStatementEndTransactionRequest> LoanStatementEndTransactionRequests
        {
            get
            {
                if (_loanStatementEndTransactionRequests == null)
                {
                    _loanStatementEndTransactionRequests = new List<LoanStatementEndTransactionRequest>();
                }
                return _loanStatementEndTransactionRequests;
            }
            set
            {
                _loanStatementEndTransactionRequests = value;
            }
        }

        /// <summary>
        /// Get/set the LoanMailTransactionRequests.
        /// </summary>
        public List<LoanMailTransactionRequest> LoanMailTransactionRequests
        {
            get
            {
                if (_loanMailTransactionRequests == null)
                {
                    _loanMailTransactionRequests = new List<LoanMailTransactionRequest>();
                }
                return _loanMailTransactionRequests;
            }
            set
            {
                _loanMailTransactionRequests = value;
            }
        }

        /// <summary>
        /// Get/set the LoanMailSyncRequests.
        /// </summary>
        public List<LoanMailSyncRequest> LoanMailSyncRequests
        {
            get
            {
                if (_loanMailSyncRequests == null)
                {
                    _loanMailSyncRequests = new List<LoanMailSyncRequest>();
                }
                return _loanMailSyncRequests;
            }
            set
            {
                _loanMailSyncRequests = value;
            }
        }

        /// <summary>
        /// Each list stays null until it is first read through its property or the constructor adds
        /// to it. The writer treats null as nothing to write.
        /// </summary>
        private List<LoanStatementTransactionRequest> _loanStatementTransactionRequests;
        private List<AmortizationTransactionRequest> _amortizationTransactionRequests;
        private List<LoanStatementEndTransactionRequest> _loanStatementEndTransactionRequests;
        private List<LoanMailTransactionRequest> _loanMailTransactionRequests;
        private List<LoanMailSyncRequest> _loanMailSyncRequests;

        #region Ctors

        /// <summary>
        /// Creates new LoanRequestMessageSetV1 instance.
        /// </summary>
        public LoanRequestMessageSetV1()
            : base() { }
        #endregion /*CTORS*/

        /// <summary>
        /// Parses an element and creates a new instance of LoanRequestMessageSetV1.
        /// </summary>
        /// <param name="node">The node to parse from.</param>
        internal LoanRequestMessageSetV1(XmlNode node)
        {
            // This constructor has no base initialiser, so the base class's parameterless
            // constructor runs first. Children are matched case-sensitively on LocalName, and
            // unknown tags are skipped. Each match is added through the property, so its list is
            // created only when the first element of that kind appears.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(("LOANSTMTTRNRQ")))
                {
                    // Each child is parsed by the request type's own XmlNode constructor. Nothing
                    // here catches exceptions, so a failure in one child stops the whole parse.
                    LoanStatementTransactionRequests.Add(new LoanStatementTransactionRequest(child));
                }
                else if (child.LocalName.Equals(("AMRTGTRNRQ")))
                {
                    AmortizationTransactionRequests.Add(new AmortizationTransactionRequest(child));
                }
                else if (child.LocalName.Equals(("LOANSTMTENDTRNRQ")))
                {
                    LoanStatementEndTransactionRequests.Add(new LoanStatementEndTransactionRequest(child));
                }
                else if (child.LocalName.Equals(("LOANMAILTRNRQ")))
                {
                    LoanMailTransactionRequests.Add(new LoanMailTransactionRequest(child));
                }
                else if (child.LocalName.Equals(("LOANMAILSYNCRQ")))
                {
                    LoanMailSyncRequests.Add(new LoanMailSyncRequest(child));
                }
            }
        }

        #region Writer
        internal void SerializeRequests(XmlTextWriter writer, string name)
        {
            // Output groups requests by kind in a fixed order, not in input order. For example, a
            // parsed set with a LOANMAILTRNRQ followed by a LOANSTMTTRNRQ is written back with the
            // LOANSTMTTRNRQ first.
            writer.WriteStartElement(name);
            {
                // Reading the field instead of the property avoids creating empty lists as a side
                // effect of writing. A null or empty list contributes no elements.
                if (_loanStatementTransactionRequests != null && _loanStatementTransactionRequests.Count > 0)
                {
                    foreach (LoanStatementTransactionRequest request in _loanStatementTransactionRequests)
                    {
                        request.WriteXml(writer, ("LOANSTMTTRNRQ"));
                    }
                }

                if (_amortizationTransactionRequests != null && _amortizationTransactionRequests.Count > 0)
                {
                    foreach (AmortizationTransactionRequest request in _amortizationTransactionRequests)
                    {
                        // The request types use differently named writer methods. Each is passed
                        // the same tag that the constructor recognises, so a written set can be
                        // parsed back into the same lists.
                        request.WriteAmortizationTransactionRequest(writer, ("AMRTGTRNRQ"));
                    }
                }

                if (_loanStatementEndTransactionRequests != null && _loanStatementEndTransactionRequests.Count > 0)
                {
                    foreach (LoanStatementEndTransactionRequest request in _loanStatementEndTransactionRequests)
                    {
                        request.WriteXml(writer, ("LOANSTMTENDTRNRQ"));
                    }
                }

                if (_loanMailTransactionRequests != null && _loanMailTransactionRequests.Count > 0)
                {
                    foreach (LoanMailTransactionRequest request in _loanMailTransactionRequests)
                    {
                        request.WriteLoanMailTransactionRequest(writer, ("LOANMAILTRNRQ"));
                    }
                }

                if (_loanMailSyncRequests != null && _loanMailSyncRequests.Count > 0)
                {
                    foreach (LoanMailSyncRequest request in _loanMailSyncRequests)
                    {
                        request.WriteLoanMailSyncRequest(writer, ("LOANMAILSYNCRQ"));
                    }
                }
            }
            // Closes the set's element. When every list is null or empty, the result is just an
            // empty element under the caller's name.
            writer.WriteEndElement();
        }
        #endregion
    }
}
