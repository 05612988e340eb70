using System; 
using System.Xml; 
namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server: PMTRS - Payment Response
	/// </summary> 
	public class PaymentResponse : AbstractPaymentResponse 
	{ 
		private string myPayeeListId; 
		private CurrencyEnum myCurrency = CurrencyEnum.USD; 
		private PaymentInfo myPaymentInfo; 
		private ExtendedPayee myExtendedPayee; 
		private string myCheckNumber; 
		private PaymentProcessingStatus myPaymentProcessingStatus; 
		private string myReferenceServerId; 

		/// <summary> 
		/// Initializes a new instance of the <see cref="PaymentResponse" /> class.
		/// </summary> 
		public PaymentResponse() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="PaymentResponse" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal PaymentResponse(XmlNode pNode) :
			base(pNode)
		{ 
			// Child elements are matched by local name, so any prefix is ignored and unknown
			// children are skipped. A repeated element overwrites the earlier value, so the last
			// one wins.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals(Constants.PAYEE_ID)) 
				{ 
					PayeeListId = node.InnerText; 
				} 
				else if (node.LocalName.Equals("CURDEF")) 
				{ 
					// Enum.Parse is case-sensitive here and throws on a code that is not a
					// CurrencyEnum member, which aborts parsing of the whole response. Without
					// CURDEF the currency stays USD.
					Currency = (CurrencyEnum)Enum.Parse(typeof(CurrencyEnum), node.InnerText); 
				} 
				else if (node.LocalName.Equals("PMTINFO")) 
				{ 
					PaymentInfo = new PaymentInfo(node); 
				} 
				else if (node.LocalName.Equals("EXTDPAYEE")) 
				{ 
					ExtendedPayee = new ExtendedPayee(node); 
				} 
				else if (node.LocalName.Equals("CHECKNUM")) 
				{ 
					CheckNumber = node.InnerText; 
				} 
				else if (node.LocalName.Equals("PMTPRCSTS")) 
				{ 
					PaymentProcessingStatus = new PaymentProcessingStatus(node); 
				} 
				else if (node.LocalName.Equals("SRVRTID")) 
				{ 
					ReferenceServerId = node.InnerText; 
				} 
			} 
		} 

		/// <summary> 
		/// Gets or sets the id of the payee.
		/// Identifier of the Payee list entry.For transactions, refers to the ID of the <Payee /> payee.PAYEEID is also available for modify, cancel requests.
		/// </summary> 
		public string PayeeListId 
		{ 
			get 
			{
				return this.myPayeeListId;
			}

			set
			{
				this.myPayeeListId = value;
			}
		} 

		/// <summary> 
		/// Gets or sets the currency.
		/// Currency for this payment, if known ISO-4217 code.
		/// </summary> 
		public CurrencyEnum Currency 
		{ 
			get 
			{
				return this.myCurrency;
			}

			set
			{
				this.myCurrency = value;
			}
		} 

		/// <summary> 
		/// Gets or sets the payment info.
		/// </summary> 
		public PaymentInfo PaymentInfo 
		{ 
			get 
			{
				return this.myPaymentInfo;
			}

			set
			{
				this.myPaymentInfo = value;
			}
		} 

		/// <summary> 
		/// Gets or sets the extended payee.
		/// </summary> 
		public ExtendedPayee ExtendedPayee 
		{ 
			get 
			{
				return this.myExtendedPayee;
			}

			set
			{
				this.myExtendedPayee = value;
			}
		} 

		/// <summary> 
		/// Gets or sets the check number.
		/// Check number of payment, if paid by check.
		/// </summary> 
		public string CheckNumber 
		{ 
			get 
			{
				return this.myCheckNumber;
			}

			set
			{
				this.myCheckNumber = value;
			}
		} 

		/// <summary> 
		/// Gets or sets the payment processing status.
		/// </summary> 
		public PaymentProcessingStatus PaymentProcessingStatus 
		{ 
			get 
			{
				return this.myPaymentProcessingStatus;
			}

			set
			{
				this.myPaymentProcessingStatus = value;
			}
		} 

		/// <summary> 
		/// Gets or sets the reference server id.
		/// Transaction ID assigned to the transaction by the server.
		/// </summary> 
		public string ReferenceServerId 
		{ 
			get 
			{
				return this.myReferenceServerId;
			}

			set
			{
				this.myReferenceServerId = value;
			}
		} 

		/// <summary> 
		/// Build output 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteResponseElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			// The server id from the base class is written first, then the fields in a fixed
			// order. Keep this order if elements are added, because readers of the output may
			// expect it.
			pWriter.WriteStartElement(pElementName); 
			this.WriteServerId(pWriter); 

			if (this.myPayeeListId != null) 
			{ 
				pWriter.WriteElementString(Constants.PAYEE_ID, this.myPayeeListId); 
			} 

			// The currency element is always written, even when it was never parsed, so a response
			// read without CURDEF is written back with USD.
			pWriter.WriteElementString(Constants.CURRENCY, System.Enum.GetName(typeof(CurrencyEnum), this.myCurrency)); 

			if (this.myPaymentInfo != null) 
			{ 
				this.myPaymentInfo.WritePaymentInfo(pWriter, Constants.PAYMENT_INFO); 
			} 

			if (this.myExtendedPayee != null) 
			{ 
				this.myExtendedPayee.WriteExtendedPayee(pWriter, Constants.EXTENDED_PAYEE); 
			} 

			if (this.myCheckNumber != null) 
			{ 
				pWriter.WriteElementString(Constants.CHECK_NUM, this.myCheckNumber); 
			} 

			if (this.myPaymentProcessingStatus != null) 
			{ 
				this.myPaymentProcessingStatus.WritePaymentProcessingStatus(pWriter, Constants.PAYMENT_PROCESSING_STATUS); 
			} 

			if (this.myReferenceServerId != null) 
			{ 
				pWriter.WriteElementString(Constants.REFERENCE_SERVER_ID, this.myReferenceServerId); 
			} 

			pWriter.WriteEndElement(); 
		} 
	} 
} 
