/*
 * Holds one loan payment's amount, due date, late fee, optional escrow breakdown and payment kind,
 * and reads them from and writes them back to XML. The internal constructor walks the node's
 * children and fills private fields, the properties expose those fields, and SerializePayment
 * emits them under a caller-supplied tag in a fixed order. String fields stay null when absent and
 * are then left out. The escrow part is parsed and written by EscrowAmount itself, and a flag
 * records whether the payment kind was supplied.
 */
using System;
using System.Xml;
using Aspose.Finance.Ofx.Loan;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Holds payment amounts.
    /// </summary>
    public class LoanPaymentAmount
    {
        #region Properties

        /// <summary>
        /// The payment amount.
        /// </summary>
        public string PaymentAmount
        {
            get { return _paymentAmount; }

            set { _paymentAmount = value; }
        }

        /// <summary>
        /// The payment due date. 
        /// </summary>
        public string PaymentDueDate
        {
            get { return _paymentDueDate; }

            set { _paymentDueDate = value; }
        }

        /// <summary>
        /// The late fee amount.
        /// </summary>
        public string LateFeeAmount
        {
            get { return _lateFeeAmount; }

            set { _lateFeeAmount = value; }
        }

        /// <summary>
        /// The excrow amount as optional.
        /// </summary>
        public EscrowAmount EscrowAmount
        {
            get { return _escrowAmount; }

            set { _escrowAmount = value; }
        }

        /// <summary>
        /// The loan payment as optional.
        /// </summary>
        public LoanPaymentEnum LoanPaymentType
        {
            get { return _loanPaymentType; }

            set
            { 
                _loanPaymentType = value;
                // Records that a payment kind was given, so SerializePayment writes LOANPMTTYPE
                // even when the value equals the enum's default.
                _loanPaymentTypeSet = true;
            }
        }

        private string _paymentAmount;
        private string _paymentDueDate;
        private string _lateFeeAmount;
        private EscrowAmount _escrowAmount;
        private LoanPaymentEnum _loanPaymentType;
        private bool _loanPaymentTypeSet;
        #endregion

        #region Ctors 

        /// <summary>
        /// Creates new LoanPaymentAmount instance.
        /// </summary>
        public LoanPaymentAmount()
        {
        }

        /// <summary>
        /// Parses an element and creates a new instance of LoanPaymentAmount.
        /// </summary>
        /// <param name="node">The node.</param>
        internal LoanPaymentAmount(XmlNode node)
        {
            // Tags are matched case-sensitively on LocalName. Unknown children are ignored, and a
            // repeated tag keeps only its last value.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(("PAYMENTAMT")))
                {
                    _paymentAmount = child.InnerText;
                }
                else if (child.LocalName.Equals(("PAYMENTDUEDT")))
                {
                    _paymentDueDate = child.InnerText;
                }
                else if (child.LocalName.Equals(("LATEFEEAMT")))
                {
                    _lateFeeAmount = child.InnerText;
                }
                else if (child.LocalName.Equals(("ESCROW")))
                {
                    // A second ESCROW child replaces the earlier EscrowAmount object instead of
                    // merging into it.
                    _escrowAmount = new EscrowAmount(child);
                }
                else if (child.LocalName.Equals(("LOANPMTTYPE")))
                {
                    // Enum.Parse throws ArgumentException for text that names no member, so one
                    // unrecognised payment kind makes the whole constructor fail.
                    _loanPaymentType = (LoanPaymentEnum)Enum.Parse(typeof(LoanPaymentEnum), child.InnerText);
                    _loanPaymentTypeSet = true;
                }
            }
        }
        #endregion

        #region Writer

        /// <summary>
        /// Write this isntance as a XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="name">The name to use as the tage name when writing.</param>
        internal void SerializePayment(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            {
                // A null field is skipped, but an empty string still produces an empty element.
                if (_paymentAmount != null)
                {
                    writer.WriteElementString(("PAYMENTAMT"), _paymentAmount);
                }

                if (_paymentDueDate != null)
                {
                    writer.WriteElementString(("PAYMENTDUEDT"), _paymentDueDate);
                }

                if (_lateFeeAmount != null)
                {
                    writer.WriteElementString(("LATEFEEAMT"), _lateFeeAmount);
                }

                if (_escrowAmount != null)
                {
                    // EscrowAmount writes the nested element itself, and it is placed after
                    // LATEFEEAMT and before LOANPMTTYPE.
                    _escrowAmount.WriteElement(writer, ("ESCROW"));
                }

                if (_loanPaymentTypeSet)
                {
                    writer.WriteElementString(("LOANPMTTYPE"), Enum.GetName(typeof(LoanPaymentEnum), _loanPaymentType));
                }
            }
            // Closes the element opened under the caller's name, leaving the writer at the same
            // depth as before the call.
            writer.WriteEndElement();
        }
        #endregion
    }
}
