using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for LOANINFO element.
    /// </summary>
    public class LoanInfo
    {
        private string _loanId;
        private string _loanDescription;
        private string _initialLoanBalance;
        private string _loanStartDate;
        private string _currentLoanBalance;
        private string _dateAsOf;
        private string _loanRate;
        private string _loanPaymentAmount;
        private InvestmentFrequencyEnum _loanPaymentFrequency;
        /// <summary>
        /// This flag records whether LOANPMTFREQ was supplied. An enum field cannot be null, so
        /// without the flag its default value would always be written.
        /// </summary>
        private bool _loanPaymentFrequencySpecified;
        private string _loanPaymentsInitial;
        private string _loanPaymentsRemaining;
        private string _loanMaturityDate;
        private string _loanTotalProjectInterest;
        private string _loanInterestToDate;
        private string _loanNextPaymentDate;

        public LoanInfo()
        {
        }

        /// <summary>
        /// Every field except the frequency is kept as raw text, so balances, rates and dates are
        /// not validated or normalised. They round-trip exactly as read.
        /// </summary>
        internal LoanInfo(XmlNode elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                // LOANACCTID is stored in LoanId. The property names differ from the element names
                // throughout, so use the mapping here and in WriteLoanInfo when adding fields.
                if (node.LocalName.Equals("LOANACCTID"))
                    this._loanId = node.InnerText;
                else if (node.LocalName.Equals("LOANDESC"))
                    this._loanDescription = node.InnerText;
                else if (node.LocalName.Equals("BALAMT"))
                    this._initialLoanBalance = node.InnerText;
                else if (node.LocalName.Equals("LOANSTARTDT"))
                    this._loanStartDate = node.InnerText;
                else if (node.LocalName.Equals("LOANBALAMT"))
                    this._currentLoanBalance = node.InnerText;
                else if (node.LocalName.Equals("DTASOF"))
                    this._dateAsOf = node.InnerText;
                else if (node.LocalName.Equals("LOANINTRATE"))
                    this._loanRate = node.InnerText;
                else if (node.LocalName.Equals("LOANPMTAMT"))
                    this._loanPaymentAmount = node.InnerText;
                else if (node.LocalName.Equals("LOANPMTFREQ"))
                {
                    // The flag is set only after a successful parse, because Enum.Parse throws on
                    // an unknown frequency name before the flag is touched.
                    this._loanPaymentFrequency = (InvestmentFrequencyEnum)Enum.Parse(typeof(InvestmentFrequencyEnum), node.InnerText);
                    this._loanPaymentFrequencySpecified = true;
                }
                else if (node.LocalName.Equals("LOANPMTSINITIAL"))
                    this._loanPaymentsInitial = node.InnerText;
                else if (node.LocalName.Equals("LOANPMTSREMAINING"))
                    this._loanPaymentsRemaining = node.InnerText;
                else if (node.LocalName.Equals("LOANMATDT"))
                    this._loanMaturityDate = node.InnerText;
                else if (node.LocalName.Equals("LOANTOTALPROJECTEDINT"))
                    this._loanTotalProjectInterest = node.InnerText;
                else if (node.LocalName.Equals("LOANINTTODATE"))
                    this._loanInterestToDate = node.InnerText;
                else if (node.LocalName.Equals("LOANNEXTPMTDT"))
                    this._loanNextPaymentDate = node.InnerText;
            }
        }

        /// <summary>
        /// Element LOANACCTID.
        /// Loan account ID. Some FI's do not provide this information. Reasons other
        /// than security could exist.
        /// </summary>
        public string LoanId
        {
            get { return this._loanId; }
            set { this._loanId = value; }
        }

        /// <summary>
        /// Element LOANDESC.
        /// Loan account description.
        /// </summary>
        public string LoanDescription
        {
            get { return this._loanDescription; }
            set { this._loanDescription = value; }
        }

        /// <summary>
        /// Element BALAMT.
        /// Original balance of loan.
        /// Positive amounts indicate liability (a loan receivable).
        /// Negative amounts indicate that the account has an overpayment of
        /// interest.
        /// </summary>
        public string InitialLoanBalance
        {
            get { return this._initialLoanBalance; }
            set { this._initialLoanBalance = value; }
        }

        /// <summary>
        /// Element LOANSTARTDT.
        /// Start date for loan term. Some FI's do not provide this information.
        /// Reasons other than security could exist.
        /// </summary>
        public string LoanStartDate
        {
            get { return this._loanStartDate; }
            set { this._loanStartDate = value; }
        }

        /// <summary>
        /// Element LOANBALAMT.
        /// Current loan balance at time of message preparation.
        /// Positive amounts indicate liability (a loan receivable).
        /// Negative amounts indicate that the account has an overpayment of
        /// interest.
        /// </summary>
        public string CurrentLoanBalance
        {
            get { return this._currentLoanBalance; }
            set { this._currentLoanBalance = value; }
        }

        /// <summary>
        /// Element DTASOF.
        /// Corresponds to LOANBALAMT.
        /// </summary>
        public string DateAsOf
        {
            get { return this._dateAsOf; }
            set { this._dateAsOf = value; }
        }

        /// <summary>
        /// Element LOANINTRATE.
        /// Loan interest or coupon rate.
        /// </summary>
        public string LoanRate
        {
            get { return this._loanRate; }
            set { this._loanRate = value; }
        }

        /// <summary>
        /// Element LOANPMTAMT.
        /// Amount of regularly scheduled payment.
        /// </summary>
        public string LoanPaymentAmount
        {
            get { return this._loanPaymentAmount; }
            set { this._loanPaymentAmount = value; }
        }

        /// <summary>
        /// Element LOANPMTFREQ.
        /// </summary>
        public InvestmentFrequencyEnum LoanPaymentFrequency
        {
            get { return _loanPaymentFrequency; }
            // Any assignment marks the frequency as specified, even one that sets the default
            // value. After that, LOANPMTFREQ is always written.
            set
            {
                this._loanPaymentFrequency = value;
                this._loanPaymentFrequencySpecified = true;
            }
        }

        /// <summary>
        /// Element LOANPMTSINITIAL.
        /// Number of initial payments remaining.
        /// </summary>
        public string LoanPaymentsInitial
        {
            get { return this._loanPaymentsInitial; }
            set { this._loanPaymentsInitial = value; }
        }

        /// <summary>
        /// Element LOANPMTSREMAINING.
        /// Number of remaining payments.
        /// </summary>
        public string LoanPaymentsRemaining
        {
            get { return this._loanPaymentsRemaining; }
            set { this._loanPaymentsRemaining = value; }
        }

        /// <summary>
        /// Element LOANMATDT.
        /// Maturity date of the loan (or final scheduled payment).
        /// </summary>
        public string LoanMaturityDate
        {
            get { return this._loanMaturityDate; }
            set { this._loanMaturityDate = value; }
        }

        /// <summary>
        /// Element LOANTOTALPROJECTEDINT.
        /// Projected total interest on the loan through maturity.
        /// </summary>
        public string LoanTotalProjectInterest
        {
            get { return this._loanTotalProjectInterest; }
            set { this._loanTotalProjectInterest = value; }
        }

        /// <summary>
        /// Element LOANINTTODATE.
        /// Amount of interest paid to date.
        /// </summary>
        public string LoanInterestToDate
        {
            get { return this._loanInterestToDate; }
            set { this._loanInterestToDate = value; }
        }

        /// <summary>
        /// Element LOANNEXTPMTDT.
        /// Date of next payment.
        /// </summary>
        public string LoanNextPaymentDate
        {
            get { return this._loanNextPaymentDate; }
            set { this._loanNextPaymentDate = value; }
        }

        /// <summary>
        /// Each element is written only when its value is present, in a fixed order. The extra
        /// brace block has no effect on scope that matters.
        /// </summary>
        internal void WriteLoanInfo(XmlTextWriter w, string name)
        {
            {
                w.WriteStartElement(name);
                if (this._loanId != null)
                    w.WriteElementString("LOANACCTID", this._loanId);
                if (this._loanDescription != null)
                    w.WriteElementString("LOANDESC", this._loanDescription);
                if (this._initialLoanBalance != null)
                    w.WriteElementString("BALAMT", this._initialLoanBalance);
                if (this._loanStartDate != null)
                    w.WriteElementString("LOANSTARTDT", this._loanStartDate);
                if (this._currentLoanBalance != null)
                    w.WriteElementString("LOANBALAMT", this._currentLoanBalance);
                if (this._dateAsOf != null)
                    w.WriteElementString("DTASOF", this._dateAsOf);
                if (this._loanRate != null)
                    w.WriteElementString("LOANINTRATE", this._loanRate);
                if (this._loanPaymentAmount != null)
                    w.WriteElementString("LOANPMTAMT", this._loanPaymentAmount);
                // The frequency is gated by the flag rather than a null check. An object built
                // with the parameterless constructor therefore omits LOANPMTFREQ until it is set.
                if (this._loanPaymentFrequencySpecified)
                    w.WriteElementString("LOANPMTFREQ", Enum.GetName(typeof(InvestmentFrequencyEnum), this._loanPaymentFrequency));
                if (this._loanPaymentsInitial != null)
                    w.WriteElementString("LOANPMTSINITIAL", this._loanPaymentsInitial);
                if (this._loanPaymentsRemaining != null)
                    w.WriteElementString("LOANPMTSREMAINING", this._loanPaymentsRemaining);
                if (this._loanMaturityDate != null)
                    w.WriteElementString("LOANMATDT", this._loanMaturityDate);
                if (this._loanTotalProjectInterest != null)
                    w.WriteElementString("LOANTOTALPROJECTEDINT", this._loanTotalProjectInterest);
                if (this._loanInterestToDate != null)
                    w.WriteElementString("LOANINTTODATE", this._loanInterestToDate);
                if (this._loanNextPaymentDate != null)
                    w.WriteElementString("LOANNEXTPMTDT", this._loanNextPaymentDate);
                w.WriteEndElement();
            }
        }
    
    }

}
