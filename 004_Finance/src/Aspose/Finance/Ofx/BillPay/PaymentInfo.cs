/*
 * Holds the details of one bill payment. These are source and destination bank accounts, a payee
 * identifier string, a Payee object, a payee list identifier, a list of extended payments, and
 * several text fields such as amount, due date and memo, kept as raw strings. The node constructor
 * fills whichever fields have a matching child element and leaves the rest null. WritePaymentInfo
 * writes every non-null field back as its own child in a fixed order. PaymentRequest,
 * PaymentModRequest, PaymentModResponse, PaymentMailRequest and PaymentMailResponse embed this
 * type and delegate to these two methods.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System.Collections.Generic;
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentInfo class.
	/// </summary>
	public class PaymentInfo
	{
		/// <summary>
		/// Read and written through BankAccount, using its own constructor and WriteXmlElement.
		/// </summary>
		private BankAccount bankAccountFrom;
		/// <summary>
		/// Kept as the raw element text. No numeric parsing or validation happens here, so the
		/// string is written back exactly as stored.
		/// </summary>
		private string transferAmount;
		private string payeeId;
		private Payee payee;
		private string payeeListId;
		private BankAccount bankAccountTo;
		/// <summary>
		/// Null until the ExtendedPayments getter runs. Setting the property to null returns it to
		/// that state.
		/// </summary>
		private System.Collections.Generic.List<ExtendedPayment> extendedPayments;
		private string payeeAccount;
		/// <summary>
		/// Raw element text. Its date format is not checked when read or written.
		/// </summary>
		private string dueDate;
		private string memo;
		private string billReferenceInformation;
		private BillPubInfo billPubInfo;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentInfo()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentInfo (XmlNode node)
		{

			// Each recognized child sets one field, and a later duplicate overwrites an earlier
			// one. The exception is extended payments, which accumulate in document order through
			// the lazy getter. Unknown children are skipped, and the order of children in the
			// input does not affect reading.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				// Matching compares LocalName against a name from StringTable2. The same lookups
				// are used again in WritePaymentInfo, which keeps reading and writing in
				// agreement.
				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579160))) this.bankAccountFrom = new BankAccount (xmlNode);
     
				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579006))) this.transferAmount = xmlNode.InnerText;

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589491))) this.payeeId = xmlNode.InnerText;

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589361))) this.payee = new Payee (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589543))) this.payeeListId = xmlNode.InnerText;

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589373))) this.bankAccountTo = new BankAccount (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589132)))
                    this.ExtendedPayments.Add(new ExtendedPayment (xmlNode));


				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589356))) this.payeeAccount = xmlNode.InnerText;

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589178))) this.dueDate = xmlNode.InnerText;

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589158))) this.memo = xmlNode.InnerText;

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589075))) this.billReferenceInformation = xmlNode.InnerText;

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589061))) this.billPubInfo = new BillPubInfo (xmlNode);



			}

		}

		/// <summary>
		/// Gets or sets the BankAccountFrom.
		/// </summary>
		public BankAccount BankAccountFrom
		{
			get { return this.bankAccountFrom; }
			set { this.bankAccountFrom = value; }
		}

		/// <summary>
		/// Gets or sets the TransferAmount.
		/// </summary>
		public string TransferAmount
		{
			get { return this.transferAmount; }
			set { this.transferAmount = value; }
		}

		/// <summary>
		/// Gets or sets the PayeeId.
		/// </summary>
		public string PayeeId
		{
			get { return this.payeeId; }
			set { this.payeeId = value; }
		}

		/// <summary>
		/// Gets or sets the Payee.
		/// </summary>
		public Payee Payee
		{
			get { return this.payee; }
			set { this.payee = value; }
		}

		/// <summary>
		/// Gets or sets the PayeeListId.
		/// </summary>
		public string PayeeListId
		{
			get { return this.payeeListId; }
			set { this.payeeListId = value; }
		}

		/// <summary>
		/// Gets or sets the BankAccountTo.
		/// </summary>
		public BankAccount BankAccountTo
		{
			get { return this.bankAccountTo; }
			set { this.bankAccountTo = value; }
		}

		/// <summary>
		/// Gets or sets the list of ExtendedPayment.
		/// </summary>
		public System.Collections.Generic.List<ExtendedPayment> ExtendedPayments
		{
			get
			{
				// The getter never returns null. A null field, whether never assigned or cleared
				// by the setter, is replaced by a new empty list.
				if (this.extendedPayments == null)
                    this.extendedPayments = new System.Collections.Generic.List<ExtendedPayment>();
				
				return this.extendedPayments;
			}

			set { this.extendedPayments = value; }
		}

		/// <summary>
		/// Gets or sets the PayeeAccount.
		/// </summary>
		public string PayeeAccount
		{
			get { return this.payeeAccount; }
			set { this.payeeAccount = value; }
		}

		/// <summary>
		/// Gets or sets the DueDate.
		/// </summary>
		public string DueDate
		{
			get { return this.dueDate; }
			set { this.dueDate = value; }
		}

		/// <summary>
		/// Gets or sets the Memo.
		/// </summary>
		public string Memo
		{
			get { return this.memo; }
			set { this.memo = value; }
		}

		/// <summary>
		/// Gets or sets the BillReferenceInformation.
		/// </summary>
		public string BillReferenceInformation
		{
			get { return this.billReferenceInformation; }
			set { this.billReferenceInformation = value; }
		}

		/// <summary>
		/// Gets or sets the BillPubInfo.
		/// </summary>
		public BillPubInfo BillPubInfo
		{
			get { return this.billPubInfo; }
			set { this.billPubInfo = value; }
		}


		/// <summary>
		/// Children are written in this fixed order whatever order they were read in. Each one uses
		/// the same element name the constructor matches, so the output can be parsed back into an
		/// equivalent object.
		/// </summary>
		internal void WritePaymentInfo (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// Each optional part is skipped when null. An empty string still produces an empty
			// element.
			if (this.bankAccountFrom != null)
				this.bankAccountFrom.WriteXmlElement (writer, StringTable2.GetString(1901579160));

			if (this.transferAmount != null)
				writer.WriteElementString (StringTable2.GetString(1901579006), this.transferAmount);

			if (this.payeeId != null)
				writer.WriteElementString (StringTable2.GetString(1901589491), this.payeeId);

			if (this.payee != null)
				this.payee.WriteXml (writer, StringTable2.GetString(1901589361));

			if (this.payeeListId != null)
				writer.WriteElementString (StringTable2.GetString(1901589543), this.payeeListId);

			if (this.bankAccountTo != null)
				this.bankAccountTo.WriteXmlElement (writer, StringTable2.GetString(1901589373));


			// Uses the field, not the getter, so writing never allocates a list. A null or empty
			// list writes no extended payment elements.
			if (this.extendedPayments != null
                &&
                this.extendedPayments.Count > 0)
			{

				foreach (ExtendedPayment each in this.extendedPayments)

					each.WriteExtendedPayment (writer, StringTable2.GetString(1901589132));

			}

			if (this.payeeAccount != null)
				writer.WriteElementString (StringTable2.GetString(1901589356), this.payeeAccount);

			if (this.dueDate != null)
				writer.WriteElementString (StringTable2.GetString(1901589178), this.dueDate);

			if (this.memo != null)
				writer.WriteElementString (StringTable2.GetString(1901589158), this.memo);

			if (this.billReferenceInformation != null)
				writer.WriteElementString (StringTable2.GetString(1901589075), this.billReferenceInformation);

			// BillPubInfo writes its own children inside the element name passed here.
			if (this.billPubInfo != null)
				this.billPubInfo.WriteBillPubInfo (writer, StringTable2.GetString(1901589061));




			writer.WriteEndElement ();

		}

	}
}
