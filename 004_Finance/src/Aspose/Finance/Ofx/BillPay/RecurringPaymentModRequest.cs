using System; 
using System.Xml; 
namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server.  - RPMTMODRQ
	/// </summary> 
	public class RecurringPaymentModRequest : AbstractRecurringPaymentRequest 
	{ 
		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentModRequest" /> class.
		/// </summary> 
		public RecurringPaymentModRequest() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentModRequest" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal RecurringPaymentModRequest(XmlNode pNode)
		{ 
			// This does not call the base XmlNode constructor. Every field, including the server
			// id, is read here, and a repeated element overwrites the earlier value.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals(Constants.REFERENCE_SERVER_ID)) 
				{ 
					ReferenceServerId = node.InnerText; 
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
					// Amounts are kept as the raw text and are not parsed, so they are written
					// back exactly as they were read.
					InitialAmount = node.InnerText; 
				} 

				else if (node.LocalName.Equals(Constants.FINAL_AMOUNT)) 
				{ 
					FinalAmount = node.InnerText; 
				} 

				else if (node.LocalName.Equals(Constants.MODIFY_PENDING)) 
				{ 
					// If the element is missing, ModifyPending stays false.
					ModifyPending = InvariantFormatter.ParseBoolean(node.InnerText); 
				} 

			} 
		} 
		#endregion Constructors 

		#region Public Properties 

		/// <summary> 
		/// Gets or sets the reference server id.
		/// </summary> 
		public string ReferenceServerId { get; set; } 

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
		public bool ModifyPending { get; set; } 
		#endregion Public Properties 


		#region Methods 

		/// <summary> 
		/// Serialize data to xml. 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteModRequestElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			// Fields that are null are left out of the output. ModifyPending is always written at
			// the end.
			pWriter.WriteStartElement(pElementName); 

			if (this.ReferenceServerId != null) 
			{ 
				pWriter.WriteElementString(Constants.REFERENCE_SERVER_ID, this.ReferenceServerId); 
			} 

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

			// The flag is always written, even when it was never set.
			pWriter.WriteElementString(Constants.MODIFY_PENDING, InvariantFormatter.ToInvariantString(this.ModifyPending)); 

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
