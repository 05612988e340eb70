using System;
using System.Xml;

namespace Aspose.Finance.Ofx.WireTransfer
{
    /// <summary>
    /// Represents <code>WireResponse</code> OFX element.
    /// </summary>
   public class WireResponse : AbstractWireResponse
    {
        /// <summary>
        /// Defaults to USD, so a response without a Currency child still writes USD on save.
        /// </summary>
        private CurrencyEnum _curcuuridty = CurrencyEnum.USD;
        private string _serverId;
        private BankAccount _accountFrom;
        private WireBeneficiary _wireBeneficiary;
        private WireDestinationBank _wireDestinationBank;
        private string _transferAmount;
        private string _dueDate;
        private string _paymentInstruction;
        private string _transferProjectDate;
        private string _postedDate;
        private string _fee;
        private string _confirmationMessage;

       public WireResponse()
		{
			
		}

		/// <summary>
		/// Later duplicates of a tag replace earlier ones; unrecognized children are discarded.
		/// </summary>
		internal WireResponse(XmlNode node)
		{
            foreach (XmlNode child in node.ChildNodes)
            {
				if (child.LocalName.Equals(OfxTags.Currency)) {
				    // Enum.Parse is case-sensitive here and throws on text that names no
				    // CurrencyEnum member, which aborts the whole parse.
				    _curcuuridty = (CurrencyEnum)Enum.Parse(typeof(CurrencyEnum), child.InnerText);
				} else if (child.LocalName.Equals(OfxTags.ServerId)) {
				    _serverId = child.InnerText;
				} else if (child.LocalName.Equals(OfxTags.BankAccountFrom)) {
				    _accountFrom = new BankAccount(child);
				} else if (child.LocalName.Equals(OfxTags.WireBeneficiary)) {
				    _wireBeneficiary = new WireBeneficiary(child);
				} else if (child.LocalName.Equals(OfxTags.WireDestinationBank)) {
				    _wireDestinationBank = new WireDestinationBank(child);
				} else if (child.LocalName.Equals(OfxTags.TransferAmount)) {
				    _transferAmount = child.InnerText;
				} else if (child.LocalName.Equals(OfxTags.DueDate)) {
				    _dueDate = child.InnerText;
				} else if (child.LocalName.Equals(OfxTags.PaymentInstruction)) {
				    _paymentInstruction = child.InnerText;
				} else if (child.LocalName.Equals(OfxTags.TransferProjectDate)) {
				    _transferProjectDate = child.InnerText;
				} else if (child.LocalName.Equals(OfxTags.PostedDate)) {
				    _postedDate = child.InnerText;
				} else if (child.LocalName.Equals(OfxTags.Fee)) {
				    _fee = child.InnerText;
				} else if (child.LocalName.Equals(OfxTags.ConfirmationMessage)) {
				    _confirmationMessage = child.InnerText;
				}
            }
        }

        /// <summary>
        /// Returns the wire transfer currency. <code>Default value is <see cref="CurrencyEnum.USD"/> - U.S. dollar</code>.
        /// </summary>
        public CurrencyEnum Currency
        {
            get {  return _curcuuridty; }
            set { _curcuuridty = value; }
        }

        /// <summary>
        /// Returns the unique ID for this request as assigned by the server.
        /// May return <see langword="null" />.
        /// </summary>
        public string ServerId {
            get { return _serverId; }
            set { _serverId = value; }
        }

        /// <summary>
        /// Returns information that identifies an account at a financial institution. The required elements of
        /// <code>BankAccount</code> are dependent upon the message set.
        /// May return <see langword="null" />.
        /// </summary>
        public BankAccount BankAccountFrom {
            get { return _accountFrom; }
            set { _accountFrom = value; }
        }

        /// <summary>
        /// Returns information about the wire beneficiary person or business and the wire beneficiary account.
        /// May return <see langword="null" />.
        /// </summary>
        public WireBeneficiary WireBeneficiary {
            get { return _wireBeneficiary; }
            set { _wireBeneficiary = value; }
        }

        /// <summary>
        /// Returns the information about the destination bank.
        /// May return <see langword="null" />.
        /// </summary>
        public WireDestinationBank WireDestinationBank {
            get { return _wireDestinationBank; }
            set { _wireDestinationBank = value; }
        }

        /// <summary>
        /// Returns the amount of the wire transfer. Amount is used for information purposes only. If <code>PaymentInstruction</code>
        /// is not specified, this element represents the amount to be transferred. Otherwise, it may be the amount debited or
        /// the amount credited to the sending account. If the transfer is from a credit card account of other source that may 
        /// allow fund transfer above the current balance, it may be greater than the available balance.
        /// </summary>
        public string TransferAmount {
            get { return _transferAmount; }
            set { _transferAmount = value; }
        }

        /// <summary>
        /// Returns the requested date of the wire transfer. If depository account is used for funding, this element represents the
        /// date the account will be debited.
        /// If credit account is used for funding, this element represents the date the transaction will be charged to the credit account.
        /// It is the responsibility of
        /// the server to verify holiday schedules and to decide what to do if The <code>DueDate</code> falls on a holiday 
        /// either <code>WireResponse</code> can be sent with an error message, or <code>DueDate</code> can be adjusted on the response to take
        /// the account holder to the next business day.
        /// </summary>
        public string DueDate {
            get { return _dueDate; }
            set { _dueDate = value; }
        }

        /// <summary>
        /// Returns a free-format message to beneficiary.
        /// May return <see langword="null" />.
        /// </summary>
        public string PaymentInstruction {
            get { return _paymentInstruction; }
            set { _paymentInstruction = value; }
        }

        /// <summary>
        /// Returns the projected date that the funds be available or that the wire transfer will take place.
        /// </summary>
        public string TransferProjectDate
        {
            get { return _transferProjectDate; }
            set { _transferProjectDate = value; }
        }

        /// <summary>
        /// Returns the projected date that the funds be posted to the destination account, and or when the service fee (see the
        /// <code>Fee</code> element) is to be applied.
        /// May return <see langword="null" />.
        /// </summary>
        public string PostedDate
        {
            get { return _postedDate; }
            set { _postedDate = value; }
        }

        /// <summary>
        /// Returns the service fee charge for transfer of funds; may or may not include sendreceive charges.
        /// May return <see langword="null" />.
        /// </summary>
        public string Fee
        {
            get { return _fee; }
            set { _fee = value; }
        }

        /// <summary>
        /// Returns the unique, format-free, confirmation number of the wire destination as assigned by wire provider to help
        /// identity the wire destination on both sides of the transaction.
        /// May return <see langword="null" />.
        /// </summary>
        public string ConfirmationMessage {
            get { return _confirmationMessage; }
            set { _confirmationMessage = value; }
        }

        /// <summary>
        /// Element order on output is fixed and may differ from the input order.
        /// </summary>
        internal void SaveOfxXml(XmlTextWriter xw, string tagName)
        {
            xw.WriteStartElement(tagName);
            // Currency is always written, even when it was never set, because the field is a
            // non-nullable enum. A value outside the enum gives a null name from GetName.
            xw.WriteElementString(OfxTags.Currency, System.Enum.GetName(typeof(CurrencyEnum), _curcuuridty));
            // Every other field is written only when it is non-null.
            if (_serverId != null)
            {
                xw.WriteElementString(OfxTags.ServerId, _serverId);
            }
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
            if (_transferProjectDate != null)
            {
                xw.WriteElementString(OfxTags.TransferProjectDate, _transferProjectDate);
            }
            if (_postedDate != null)
            {
                xw.WriteElementString(OfxTags.PostedDate, _postedDate);
            }
            if (_fee != null)
            {
                xw.WriteElementString(OfxTags.Fee, _fee);
            }
            if (_confirmationMessage != null)
            {
                xw.WriteElementString(OfxTags.ConfirmationMessage, _confirmationMessage);
            }


            xw.WriteEndElement();
        }
    }
}
