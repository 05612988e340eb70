/*
 * Holds one loan's detail block as raw text values and moves it between XML and objects. The
 * internal XmlNode constructor copies the child elements it recognises into private fields, the
 * public properties read and replace those fields, and SerializeDetail writes them back under an
 * element name the caller chooses. Amounts, counts and dates are kept as the exact strings found
 * or assigned, with no numeric or date checking. A null string field means the value is absent and
 * it is not written. The payment frequency is an enum, so a separate flag records whether it was
 * ever given.
 */
using System;
using System.Xml;
using Aspose.Finance.Ofx.Loan;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Class for Loan Details.
    /// </summary>
    public class LoanDetailType
    {
        #region Properties

        /// <summary>
        /// Number of loan payments in the original loan.
        /// </summary>
        public string LoanInitialNumberPayments
        {
            get { return _loanInitialNumberPayments; }

            set { _loanInitialNumberPayments = value; }
        }

        /// <summary>
        /// Number of loan payments left.
        /// </summary>
        public string LoanRemainingPayments
        {
            get { return _loanRemainingPayments; }

            set { _loanRemainingPayments = value; }
        }

        /// <summary>
        /// Loan payment frequency.
        /// </summary>
        public LoanFrequencyEnum LoanFrequency
        {
            get { return _loanFrequency; }

            set
            { 
                _loanFrequency = value;
                // Marks the frequency as present so SerializeDetail emits LOANPMTFREQ. Any
                // assignment sets the flag, including one that stores the enum's default value,
                // and nothing in this class clears it.
                _isLoanFrequencySet = true;
            }
        }

        /// <summary>
        /// Escrow account balance (for example, car insurance escrow account).
        /// </summary>
        public string EscrowBalance
        {
            get { return _escrowBalance; }

            set { _escrowBalance = value; }
        }

        /// <summary>
        /// Loan principal balance.
        /// </summary>
        public string PrincipalBalance
        {
            get { return _principalBalance; }

            set { _principalBalance = value; }
        }

        /// <summary>
        /// Loan start date.
        /// </summary>
        public string LoanStartDate
        {
            get { return _loanStartDate; }

            set { _loanStartDate = value; }
        }

        /// <summary>
        /// Initial loan balance.
        /// </summary>
        public string LoanInitialBalance
        {
            get { return _loanInitialBalance; }

            set { _loanInitialBalance = value; }
        }

        /// <summary>
        /// Loan maturity date.
        /// </summary>
        public string LoanMaturityDate
        {
            get { return _loanMaturityDate; }

            set { _loanMaturityDate = value; }
        }
        #endregion

        #region Fields

        private string _loanInitialNumberPayments;
        private string _loanRemainingPayments;
        private LoanFrequencyEnum _loanFrequency;
        /// <summary>
        /// An enum field always holds some value, so without this flag an instance that never
        /// received a frequency could not be told apart from one that was given the default value.
        /// </summary>
        private bool _isLoanFrequencySet;
        private string _escrowBalance;
        private string _principalBalance;
        private string _loanStartDate;
        private string _loanInitialBalance;
        private string _loanMaturityDate;
        #endregion

        #region Ctors 

        /// <summary>
        /// Creates new LoanDetailType instance.
        /// </summary>
        public LoanDetailType()
        {
        }

        /// <summary>
        /// Parses an element and creates a new instance of LoanDetailType.
        /// </summary>
        /// <param name="node">The node.</param>
        internal LoanDetailType(XmlNode node)
        {
            // Children are matched by LocalName, so a namespace prefix is ignored, and
            // string.Equals compares case-sensitively. Unrecognised children are skipped. If a tag
            // repeats, its last occurrence overwrites the earlier ones, and fields with no
            // matching child stay null.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(("LOANINITPMTS")))
                {
                    // InnerText joins the text of all descendants and is stored verbatim, e.g.
                    // "360" stays the string "360" and is never converted to a number.
                    _loanInitialNumberPayments = child.InnerText;
                }
                else if (child.LocalName.Equals(("LOANREMPMTS")))
                {
                    _loanRemainingPayments = child.InnerText;
                }
                else if (child.LocalName.Equals(("LOANPMTFREQ")))
                {
                    // Enum.Parse matches the text against member names, case-sensitively, or
                    // accepts a numeric string. It throws ArgumentException when the text matches
                    // nothing, including empty text, and that aborts construction of the whole
                    // object.
                    _loanFrequency = (LoanFrequencyEnum)Enum.Parse(typeof(LoanFrequencyEnum), child.InnerText);
                    _isLoanFrequencySet = true;
                }
                else if (child.LocalName.Equals(("ESCROWBALAMT")))
                {
                    _escrowBalance = child.InnerText;
                }
                else if (child.LocalName.Equals(("PRINBALAMT")))
                {
                    _principalBalance = child.InnerText;
                }
                else if (child.LocalName.Equals(("LOANSTARTDT")))
                {
                    _loanStartDate = child.InnerText;
                }
                else if (child.LocalName.Equals(("LOANINITBALAMT")))
                {
                    _loanInitialBalance = child.InnerText;
                }
                else if (child.LocalName.Equals(("LOANENDDT")))
                {
                    _loanMaturityDate = child.InnerText;
                }
            }
        }
        #endregion

        #region Writer

        /// <summary>
        /// Writes this instance as a XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="name">The name to use as the tag name when writing.</param>
        internal void SerializeDetail(XmlTextWriter writer, string name)
        {
            // The caller supplies the tag name, so this block can be nested under whatever parent
            // element needs it. Children are always written in this fixed order, whatever order
            // they were parsed in.
            writer.WriteStartElement(name);
            {
                // Null produces no element, but an empty string is not null and still writes an
                // empty LOANINITPMTS element.
                if (_loanInitialNumberPayments != null)
                {
                    writer.WriteElementString(("LOANINITPMTS"), _loanInitialNumberPayments);
                }

                if (_loanRemainingPayments != null)
                {
                    writer.WriteElementString(("LOANREMPMTS"), _loanRemainingPayments);
                }

                if (_isLoanFrequencySet)
                {
                    // Enum.GetName turns the stored value back into its member name, which is the
                    // text that Enum.Parse in the constructor accepts on reading.
                    writer.WriteElementString(("LOANPMTFREQ"), Enum.GetName(typeof(LoanFrequencyEnum), _loanFrequency));
                }

                if (_escrowBalance != null)
                {
                    writer.WriteElementString(("ESCROWBALAMT"), _escrowBalance);
                }

                if (_principalBalance != null)
                {
                    writer.WriteElementString(("PRINBALAMT"), _principalBalance);
                }

                if (_loanStartDate != null)
                {
                    writer.WriteElementString(("LOANSTARTDT"), _loanStartDate);
                }

                if (_loanInitialBalance != null)
                {
                    writer.WriteElementString(("LOANINITBALAMT"), _loanInitialBalance);
                }

                if (_loanMaturityDate != null)
                {
                    writer.WriteElementString(("LOANENDDT"), _loanMaturityDate);
                }
            }
            // Closes the element opened with the caller's name, so the writer's nesting stays
            // balanced for whatever the caller writes next.
            writer.WriteEndElement();
        }
        #endregion
    }
}
