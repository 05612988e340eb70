using System;
using System.Xml;
using Aspose.Finance.Ofx.Loan;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Holds interest rate.
    /// </summary>
    public class LoanRateType
    {
        #region Properties

        /// <summary>
        /// The loan interest rate as optional.
        /// </summary>
        public string LoanInterestRate
        {
            get { return _loanInterestRate; }

            set { _loanInterestRate = value; }
        }

        /// <summary>
        /// The type of loan rate.
        /// </summary>
        public LoanRateEnum RateType
        {
            get { return _rateType; }

            set { _rateType = value; }
        }

        /// <summary>
        /// The date the rate was in effect as optional.
        /// </summary>
        public string DateAsOf
        {
            get { return _dateAsOf; }

            set { _dateAsOf = value; }
        }

        private string _loanInterestRate;
        private LoanRateEnum _rateType;
        private string _dateAsOf;
        #endregion

        #region Ctors

        /// <summary>
        /// Creates new LoanRateType instance.
        /// </summary>
        public LoanRateType()
        {
        }

        /// <summary>
        /// Parses an element and creates a new instance of LoanRateType.
        /// </summary>
        /// <param name="node">The node.</param>
        internal LoanRateType(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(("LOANRATE")))
                {
                    _loanInterestRate = child.InnerText;
                }
                else if (child.LocalName.Equals(("RATETYPE")))
                {
                    // Unlike the other enums in these types, no flag is kept, so an absent
                    // RATETYPE leaves the default value.
                    _rateType = (LoanRateEnum)Enum.Parse(typeof(LoanRateEnum), child.InnerText);
                }
                else if (child.LocalName.Equals(("DTASOF")))
                {
                    _dateAsOf = child.InnerText;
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
        internal void SerializeRate(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            {
                if (_loanInterestRate != null)
                {
                    writer.WriteElementString(("LOANRATE"), _loanInterestRate);
                }

                // RATETYPE is written unconditionally, so an instance that was never given a rate
                // type emits the enum's default member name.
                writer.WriteElementString(("RATETYPE"), Enum.GetName(typeof(LoanRateEnum), _rateType));

                // DTASOF is optional and is skipped when null.
                if (_dateAsOf != null)
                {
                    writer.WriteElementString(("DTASOF"), _dateAsOf);
                }
            }
            writer.WriteEndElement();
        }
        #endregion
    }
}
