using System; 
using System.Xml; 

namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server: RPMTRS
	/// </summary> 
	public class RecurringPaymentResponse : AbstractRecurringPaymentResponse 
	{ 
		#region Fields 
		private string myPayeeListId; 
		private CurrencyEnum myCurrency = CurrencyEnum.USD; 
		private RecurringInstructions myRecurringInstructions; 
		private PaymentInfo myPaymentInfo; 
		private string myInitialAmount; 
		private string myFinalAmount; 
		private ExtendedPayee myExtendedPayee; 
		#endregion Fields 


		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentResponse" /> class.
		/// </summary> 
		public RecurringPaymentResponse() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentResponse" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal RecurringPaymentResponse(XmlNode pNode) :
			base(pNode)
		{ 
			// The recurring server id is read by the base constructor. This loop reads the
			// remaining fields, and the last duplicate wins.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals(Constants.PAYEE_ID)) 
				{ 
					PayeeListId = node.InnerText; 
				} 

				else if (node.LocalName.Equals(Constants.CURRENCY)) 
				{ 
					// Enum.Parse is case-sensitive and throws on an unknown code, which stops
					// parsing. Without the element the currency stays USD.
					Currency = (CurrencyEnum)Enum.Parse(typeof(CurrencyEnum), node.InnerText); 
				} 

				else if (node.LocalName.Equals(Constants.RECURR_INSTRUCTIONS)) 
				{ 
					RecurringInstructions = new RecurringInstructions(node); 
				} 

				else if (node.LocalName.Equals(Constants.PAYMENT_INFO)) 
				{ 
					PaymentInfo = new PaymentInfo(node); 
				} 

				else if (node.LocalName.Equals(Constants.INITIAL_AMOUNT)) 
				{ 
					InitialAmount = node.InnerText; 
				} 

				else if (node.LocalName.Equals(Constants.FINAL_AMOUNT)) 
				{ 
					FinalAmount = node.InnerText; 
				} 

				else if (node.LocalName.Equals(Constants.EXTENDED_PAYEE)) 
				{ 
					ExtendedPayee = new ExtendedPayee(node); 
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
		/// Gets or sets the recurring instructions.
		/// </summary> 
		public RecurringInstructions RecurringInstructions 
		{ 
			get 
			{
				return this.myRecurringInstructions;
			}

			set
			{
				this.myRecurringInstructions = value;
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
		/// Gets or sets the initial amount.
		/// Amount of initial payment to be made.
		/// </summary> 
		public string InitialAmount 
		{ 
			get 
			{
				return this.myInitialAmount;
			}

			set
			{
				this.myInitialAmount = value;
			}
		} 

		/// <summary> 
		/// Gets or sets the final amount.
		/// Amount of final payment to be made.
		/// </summary> 
		public string FinalAmount 
		{ 
			get 
			{
				return this.myFinalAmount;
			}

			set
			{
				this.myFinalAmount = value;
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
		#endregion Constructors 


		#region Methods 

		/// <summary> 
		/// Build output 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteResponseElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			pWriter.WriteStartElement(pElementName); 
			// The server id from the base class comes first. The other fields follow in a fixed
			// order.
			this.WriteRecurringServerId(pWriter); 

			if (this.myPayeeListId != null) 
			{ 
				pWriter.WriteElementString(Constants.PAYEE_ID, this.myPayeeListId); 
			} 

			// The currency is always written, so a response that was read without it is written
			// with USD.
			pWriter.WriteElementString(Constants.CURRENCY, System.Enum.GetName(typeof(CurrencyEnum), this.myCurrency)); 

			if (this.myRecurringInstructions != null) 
			{ 
				this.myRecurringInstructions.WriteRecurringInstructions(pWriter, Constants.RECURR_INSTRUCTIONS); 
			} 

			if (this.myPaymentInfo != null) 
			{ 
				this.myPaymentInfo.WritePaymentInfo(pWriter, Constants.PAYMENT_INFO); 
			} 

			if (this.myInitialAmount != null) 
			{ 
				pWriter.WriteElementString(Constants.INITIAL_AMOUNT, this.myInitialAmount); 
			} 

			if (this.myFinalAmount != null) 
			{ 
				pWriter.WriteElementString(Constants.FINAL_AMOUNT, this.myFinalAmount); 
			} 

			if (this.myExtendedPayee != null) 
			{ 
				this.myExtendedPayee.WriteExtendedPayee(pWriter, Constants.EXTENDED_PAYEE); 
			} 

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
