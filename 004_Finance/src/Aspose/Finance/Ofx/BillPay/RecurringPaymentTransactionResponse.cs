using System; 
using System.Xml; 

namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server. - RPMTTRNRS
	/// </summary> 
	public class RecurringPaymentTransactionResponse : AbstractTransactionResponse 
	{ 
		#region Fields 
		private OfxExtensionType myOfxExtension; 
		private AbstractRecurringPaymentResponse myResponse; 
		#endregion Fields 

		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentTransactionResponse" /> class.
		/// </summary> 
		public RecurringPaymentTransactionResponse() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentTransactionResponse" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal RecurringPaymentTransactionResponse(XmlNode pNode) :
			base(pNode)
		{ 
			// Only one response is kept. If several response elements are present, the last one
			// replaces the earlier ones.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals(Constants.OFXEXTENSION)) 
				{ 
					OfxExtension = new OfxExtensionType(node); 
				} 

				else if (node.LocalName.Equals(Constants.RECURR_PAYMENT_RS)) 
				{ 
					Response = new RecurringPaymentResponse(node); 
				} 

				else if (node.LocalName.Equals(Constants.RECURR_PAYMENT_MOD_RS)) 
				{ 
					Response = new RecurringPaymentModResponse(node); 
				} 

				else if (node.LocalName.Equals(Constants.RECURR_PAYMENT_CANCEL_RS)) 
				{ 
					Response = new RecurringPaymentCancelResponse(node); 
				} 

			} 
		} 
		#endregion Constructors 

		#region Public Properties 

		/// <summary> 
		/// Gets or sets the ofx extension.
		/// </summary> 
		public OfxExtensionType OfxExtension 
		{ 
			get 
			{
				return this.myOfxExtension;
			}

			set
			{
				this.myOfxExtension = value;
			}
		} 

		/// <summary> 
		/// Gets or sets the response.
		/// </summary> 
		public AbstractRecurringPaymentResponse Response 
		{ 
			get 
			{
				return this.myResponse;
			}

			set
			{
				this.myResponse = value;
			}
		} 
		#endregion Public Properties 

		#region Methods 

		/// <summary> 
		/// Build output 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteTransactionResponseElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			pWriter.WriteStartElement(pElementName); 
			base.WriteXml(pWriter); 

			if (this.myOfxExtension != null) 
			{ 
				this.myOfxExtension.SerializeExtension(pWriter, Constants.OFXEXTENSION); 
			} 

			// The write dispatches on the concrete type. An unknown subclass leaves only the
			// wrapper and the base fields.
			if (this.myResponse != null) 
			{ 
				if (this.myResponse is RecurringPaymentResponse) 
				{ 
					((RecurringPaymentResponse)this.myResponse).WriteResponseElement(pWriter, Constants.RECURR_PAYMENT_RS); 
				} 
				else if (this.myResponse is RecurringPaymentModResponse) 
				{ 
					((RecurringPaymentModResponse)this.myResponse).WriteModResponseElement(pWriter, Constants.RECURR_PAYMENT_MOD_RS); 
				} 
				else if (this.myResponse is RecurringPaymentCancelResponse) 
				{ 
					((RecurringPaymentCancelResponse)this.myResponse).WriteCancelResponseElement(pWriter, Constants.RECURR_PAYMENT_CANCEL_RS); 
				} 
			} 

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
