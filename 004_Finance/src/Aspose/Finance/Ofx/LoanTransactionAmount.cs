using System;
using System.Xml;
using Aspose.Finance.Ofx.Loan;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Holds loan amoritzation schedule informaion.
    /// </summary>
    public class LoanTransactionAmount
    {
        #region Properties

        /// <summary>
        /// Principal portion of the loan payment as optional.
        /// </summary>
        public string PrincipalAmount
        {
            get { return _principalAmount; }

            set { _principalAmount = value; }
        }

        /// <summary>
        /// Interest portion of the loan payment as optional.
        /// </summary>
        public string InterestAmount
        {
            get { return _interestAmount; }

            set { _interestAmount = value; }
        }

        /// <summary>
        /// Escrow portion of the loan payment as optional.
        /// </summary>
        public EscrowAmount EscrowAmount
        {
            get { return _escrowAmount; }

            set { _escrowAmount = value; }
        }

        /// <summary>
        /// Insurance cost of the loan payment as optional.
        /// </summary>
        public string Insurance
        {
            get { return _insurance; }

            set { _insurance = value; }
        }
        #endregion

        #region Fields
        private string _principalAmount;
        private string _interestAmount;
        private EscrowAmount _escrowAmount;
        private string _insurance;
        #endregion

        #region Ctors

        /// <summary>
        /// Creates new LoanTransactionAmount instance.
        /// </summary>
        public LoanTransactionAmount()
        {
        }

        /// <summary>
        /// Parses an element and creates a new instance of LoanTransactionAmount
        /// </summary>
        /// <param name="node">The node.</param>
        internal LoanTransactionAmount(XmlNode node)
        {
            // Unknown children are skipped; a repeated tag replaces the earlier value.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(("PRINAMT")))
                {
                    _principalAmount = child.InnerText;
                }
                else if (child.LocalName.Equals(("INTAMT")))
                {
                    _interestAmount = child.InnerText;
                }
                else if (child.LocalName.Equals(("ESCROW")))
                {
                    // ESCROW is parsed as a nested element by EscrowAmount, not as plain text.
                    _escrowAmount = new EscrowAmount(child);
                }
                else if (child.LocalName.Equals(("INSURANCE")))
                {
                    _insurance = child.InnerText;
                }
            }
        }
        #endregion

        #region Writer

        /// <summary>
        /// Write this instance as a XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="name">The name to use as the tag name when writing.</param>
        internal void SerializeTransaction(XmlTextWriter writer, string name)
        {
            // Only non-null parts are written, in the same order they are parsed.
            writer.WriteStartElement(name);
            {
                if (_principalAmount != null)
                {
                    writer.WriteElementString(("PRINAMT"), _principalAmount);
                }

                if (_interestAmount != null)
                {
                    writer.WriteElementString(("INTAMT"), _interestAmount);
                }

                if (_escrowAmount != null)
                {
                    // The nested escrow element is written under the ESCROW tag the parser looks
                    // for.
                    _escrowAmount.WriteElement(writer, ("ESCROW"));
                }

                if (_insurance != null)
                {
                    writer.WriteElementString(("INSURANCE"), _insurance);
                }
            }
            writer.WriteEndElement();
        }
        #endregion

    }
}
