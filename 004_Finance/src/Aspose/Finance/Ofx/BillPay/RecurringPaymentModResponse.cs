using System; 
using System.Xml; 
namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server. - RPMTMODRS
	/// </summary> 
	public class RecurringPaymentModResponse : AbstractRecurringPaymentResponse 
	{ 
		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentModResponse" /> class.
		/// </summary> 
		public RecurringPaymentModResponse() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentModResponse" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal RecurringPaymentModResponse(XmlNode pNode) :
			base(pNode)
		{ 
			// The server id comes from the base constructor. This loop reads the schedule, the
			// payment info, the amounts and the flag.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 

				if (node.LocalName.Equals(Constants.RECURR_INSTRUCTIONS)) 
				{ 
					this.RecurringInstructions = new RecurringInstructions(node); 
				} 

				else if (node.LocalName.Equals(Constants.PAYMENT_INFO)) 
				{ 
					this.PaymentInfo = new PaymentInfo(node); 
				} 

				else if (node.LocalName.Equals(Constants.INITIAL_AMOUNT)) 
				{ 
					// Amounts stay as raw strings and are not validated.
					this.InitialAmount = node.InnerText; 
				} 

				else if (node.LocalName.Equals(Constants.FINAL_AMOUNT)) 
				{ 
					this.FinalAmount = node.InnerText; 
				} 

				else if (node.LocalName.Equals(Constants.MODIFY_PENDING)) 
				{ 
					ModifyPending = InvariantFormatter.ParseBoolean(node.InnerText); 
				} 
			} 
		} 
		#endregion Constructors 

		#region Public Properties 

		/// <summary> 
		/// Gets or sets the recurring instructions.
		/// </summary> 
		public RecurringInstructions RecurringInstructions { get; set; } 

		/// <summary> 
		/// Gets or sets the payment info.
		/// </summary> 
		public PaymentInfo PaymentInfo { get; set; } 

		/// <summary> 
		/// Gets or sets the initial amount.
		/// </summary> 
		public string InitialAmount { get; set; } 

		/// <summary> 
		/// Gets or sets the final amount.
		/// </summary> 
		public string FinalAmount { get; set; } 

		/// <summary> 
		/// Gets or sets a value indicating whether [modify pending].
		/// </summary> 
		/// <value> <c>true</c> if [modify pending]; otherwise, <c>false</c>.</value> 
		public bool ModifyPending { get; set; } 
		#endregion Public Properties 


		#region Methods 

		/// <summary> 
		/// Build output 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteModResponseElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			pWriter.WriteStartElement(pElementName); 
			// The base recurring server id is written before all other fields.
			this.WriteRecurringServerId(pWriter); 

			if (this.RecurringInstructions != null) 
			{ 
				this.RecurringInstructions.WriteRecurringInstructions(pWriter, Constants.RECURR_INSTRUCTIONS); 
			} 

			if (this.PaymentInfo != null) 
			{ 
				this.PaymentInfo.WritePaymentInfo(pWriter, Constants.PAYMENT_INFO); 
			} 

			if (this.InitialAmount != null) 
			{ 
				pWriter.WriteElementString(Constants.INITIAL_AMOUNT, this.InitialAmount); 
			} 

			if (this.FinalAmount != null) 
			{ 
				pWriter.WriteElementString(Constants.FINAL_AMOUNT, this.FinalAmount); 
			} 

			// ModifyPending is always written. A missing value is written as false.
			pWriter.WriteElementString(Constants.MODIFY_PENDING, InvariantFormatter.ToInvariantString(this.ModifyPending)); 

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
