using System; 
using System.Xml; 
namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server. - RPMTRQ
	/// </summary> 
	public class RecurringPaymentRequest : AbstractRecurringPaymentRequest 
	{ 
		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentRequest" /> class.
		/// </summary> 
		public RecurringPaymentRequest() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentRequest" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal RecurringPaymentRequest(XmlNode pNode)
		{ 
			// This does not call the base XmlNode constructor and reads no server id. A repeated
			// element overwrites the earlier one.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals(Constants.RECURR_INSTRUCTIONS)) 
				{ 
					RecurringInstructions = new RecurringInstructions(node); 
				} 

				else if (node.LocalName.Equals(Constants.PAYMENT_INFO)) 
				{ 
					PaymentInfo = new PaymentInfo(node); 
				} 

				else if (node.LocalName.Equals(Constants.INITIAL_AMOUNT)) 
				{ 
					// Amounts are kept as raw text and written back unchanged.
					InitialAmount = node.InnerText; 
				} 

				else if (node.LocalName.Equals(Constants.FINAL_AMOUNT)) 
				{ 
					FinalAmount = node.InnerText; 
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
		#endregion Public Properties 


		#region Methods 

		/// <summary> 
		/// Serialize data to xml. 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteRequestElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			// Null parts are skipped. When every part is null, the output is an empty element.
			pWriter.WriteStartElement(pElementName); 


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

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
