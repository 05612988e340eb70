using System;
using System.Xml;
using Aspose.Finance.Ofx.Loan;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Holds loan interests and dates.
    /// </summary>
    public class LoanInterestType
    {
        #region Properties

        /// <summary>
        /// Interest paid year to date as optional.
        /// </summary>
        public string LoanInterestYearToDate
        {
            get { return _loanInterestYearToDate; }
            set { _loanInterestYearToDate = value; }
        }

        /// <summary>
        /// Interest paid project to date as optional.
        /// </summary>
        public string LoanInterestLoanToDate
        {
            get { return _loanInterestToDate; }
            set { _loanInterestToDate = value; }
        }

        /// <summary>
        /// Interest paid project as optional.
        /// </summary>
        public string LoanInterestProject
        {
            get { return _loanInterestProject; }
            set { _loanInterestProject = value; }
        }

        /// <summary>
        /// The date the Interest accrued as of as optional.
        /// </summary>
        public string DateAsOf
        {
            get { return _dateAsOf; }
            set { _dateAsOf = value; }
        }
        #endregion

        #region Fields 

        private string _loanInterestYearToDate;
        private string _loanInterestToDate;
        private string _loanInterestProject;
        private string _dateAsOf;
        #endregion

        #region Ctors 

        /// <summary>
        /// Creates new LoanInterestType instance.
        /// </summary>
        public LoanInterestType()
        {
        }

        /// <summary>
        /// Parses an element and creates a new instance of LoanInterestType.
        /// </summary>
        /// <param name="node">The node.</param>
        internal LoanInterestType(XmlNode node)
        {
            // Unknown children are ignored and a repeated tag keeps only its last value.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(("LOANINTYTD")))
                {
                    _loanInterestYearToDate = child.InnerText;
                }
                else if (child.LocalName.Equals("LOANINTLTD"))
                {
                    // LOANINTLTD feeds the LoanInterestLoanToDate property through the
                    // _loanInterestToDate field.
                    _loanInterestToDate = child.InnerText;
                }
                else if (child.LocalName.Equals("LOANINTPROJ"))
                {
                    _loanInterestProject = child.InnerText;
                }
                else if (child.LocalName.Equals("DTASOF"))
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
        internal void SerializeInterest(XmlTextWriter writer, string name)
        {
            // Each optional value is written only when non-null; an instance with nothing set
            // still writes an empty element named by the caller.
            writer.WriteStartElement(name);
            {
                if (_loanInterestYearToDate != null)
                {
                    writer.WriteElementString(("LOANINTYTD"), _loanInterestYearToDate);
                }

                if (_loanInterestToDate != null)
                {
                    writer.WriteElementString(("LOANINTLTD"), _loanInterestToDate);
                }

                if (_loanInterestProject != null)
                {
                    writer.WriteElementString(("LOANINTPROJ"), _loanInterestProject);
                }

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
