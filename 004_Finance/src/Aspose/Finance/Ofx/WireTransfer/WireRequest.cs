using System.Xml;

namespace Aspose.Finance.Ofx.WireTransfer
{
    /// <summary>
    /// Represents <code>WireRequest</code> OFX element.
    /// </summary>
    public class WireRequest : AbstractWireRequest
    {
        private BankAccount _accountFrom;
        private WireBeneficiary _wireBeneficiary;
        private WireDestinationBank _wireDestinationBank;
        private string _transferAmount;
        private string _dueDate;
        private string _paymentInstruction;

        public WireRequest() { }

        /// <summary>
        /// Each known child overwrites its field, so when a tag repeats the last occurrence wins.
        /// Unknown children are dropped.
        /// </summary>
        internal WireRequest(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(OfxTags.BankAccountFrom))
                {
                    _accountFrom = new BankAccount(child);
                }
                else if (child.LocalName.Equals(OfxTags.WireBeneficiary))
                {
                    _wireBeneficiary = new WireBeneficiary(child);
                }
                else if (child.LocalName.Equals(OfxTags.WireDestinationBank))
                {
                    _wireDestinationBank = new WireDestinationBank(child);
                }
                else if (child.LocalName.Equals(OfxTags.TransferAmount))
                {
                    // Amount and date are kept as raw text, with no parsing or validation, so they
                    // round-trip unchanged.
                    _transferAmount = child.InnerText;
                }
                else if (child.LocalName.Equals(OfxTags.DueDate))
                {
                    _dueDate = child.InnerText;
                }
                else if (child.LocalName.Equals(OfxTags.PaymentInstruction))
                {
                    _paymentInstruction = child.InnerText;
                }
            }
        }

        /// <summary>
        /// Returns information that identifies an account at a financial institution. The required elements of <code>BankAccount</code> are dependent upon the message set.
        /// May return <see langword="null" />.
        /// </summary>
        public BankAccount BankAccountFrom
        {
            get { return _accountFrom; }
            set { _accountFrom = value; }
        }


        /// <summary>
        /// Returns information about the wire beneficiary person or business and the wire beneficiary account.
        /// May return <see langword="null" />.
        /// </summary>
        public WireBeneficiary WireBeneficiary
        {
            get { return _wireBeneficiary; }
            set { _wireBeneficiary = value; }
        }


        /// <summary>
        /// Returns the information about the destination bank.
        /// May return <see langword="null" />.
        /// </summary>
        public WireDestinationBank WireDestinationBank
        {
            get { return _wireDestinationBank; }
            set { _wireDestinationBank = value; }
        }

        /// <summary>
        /// Returns the amount of the wire transfer. Amount is used for information purposes only. If <code>PaymentInstruction</code>
        /// is not specified, this element represents the amount to be transferred. Otherwise, it may be the amount debited or
        /// the amount credited to the sending account. If the transfer is from a credit card account of other source that may 
        /// allow fund transfer above the current balance, it may be greater than the available balance.
        /// </summary>
        public string TransferAmount
        {
            get { return _transferAmount; }
            set { _transferAmount = value; }
        }


        /// <summary>
        /// Returns the requested date of the wire transfer. If depository account is used for funding, this element represents the date the account will be debited.
        /// If credit account is used for funding, this element represents the date the transaction will be charged to the credit account. It is the responsibility of
        /// the server to verify holiday schedules and to decide what to do if The <code>DueDate</code> falls on a holiday； either
        /// <code>WireResponse</code> can be sent with an error message, or <code>DueDate</code> can be adjusted on the response to take
        /// the account holder to the next business day.
        /// </summary>
        public string DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }


        /// <summary>
        /// Returns a free-format message to beneficiary.
        /// </summary>
        public string PaymentInstruction
        {
            get { return _paymentInstruction; }
            set { _paymentInstruction = value; }
        }

        /// <summary>
        /// Writes children in a fixed order: account, beneficiary, destination bank, amount, due
        /// date, instruction. This order is independent of the order read, so a reordered input is
        /// normalized on save.
        /// </summary>
        internal void SaveOfxXml(XmlTextWriter xw, string tagName)
        {
            xw.WriteStartElement(tagName);

            if (_accountFrom != null)
            {
                _accountFrom.WriteXmlElement(xw, OfxTags.BankAccountFrom);
            }
            if (_wireBeneficiary != null)
            {
                _wireBeneficiary.WriteBeneficiaryXml(xw, OfxTags.WireBeneficiary);
            }
            if (_wireDestinationBank != null)
            {
                _wireDestinationBank.SaveOfxXml(xw, OfxTags.WireDestinationBank);
            }
            // Null fields are omitted entirely; an empty string is still written as an empty
            // element.
            if (_transferAmount != null)
            {
                xw.WriteElementString(OfxTags.TransferAmount, _transferAmount);
            }
            if (_dueDate != null)
            {
                xw.WriteElementString(OfxTags.DueDate, _dueDate);
            }
            if (_paymentInstruction != null)
            {
                xw.WriteElementString(OfxTags.PaymentInstruction, _paymentInstruction);
            }


            xw.WriteEndElement();
        }

    }
}
