using System; 
using System.Xml; 
namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server. - PMTTRNRS
	/// </summary> 
	public class PaymentTransactionResponse : AbstractTransactionResponse 
	{ 
		#region Fields 
		private OfxExtensionType myOfxExtension; 
		private AbstractPaymentResponse myResponse; 
		#endregion Fields 



		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="PaymentTransactionResponse" /> class.
		/// </summary> 
		public PaymentTransactionResponse() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="PaymentTransactionResponse" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal PaymentTransactionResponse(XmlNode pNode) :
			base(pNode)
		{ 
			// Only one response is kept. If there are several, the last one wins.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals(Constants.OFXEXTENSION)) 
				{ 
					this.OfxExtension = new OfxExtensionType(node); 
				} 

				else if (node.LocalName.Equals(Constants.PAYM_RS)) 
				{ 
					// The element name picks the concrete type: payment, modification or
					// cancellation response.
					this.Response = new PaymentResponse(node); 
				} 

				else if (node.LocalName.Equals(Constants.PAYM_MOD_RS)) 
				{ 
					this.Response = new PaymentModResponse(node); 
				} 

				else if (node.LocalName.Equals(Constants.PAYM_CANCEL_RS)) 
				{ 
					this.Response = new PaymentCancelResponse(node); 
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
		public AbstractPaymentResponse Response 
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

			// Any AbstractPaymentResponse other than the three known types is written as an empty
			// wrapper without a response body.
			if (this.myResponse != null) 
			{ 
				if (this.myResponse is PaymentResponse) 
				{ 
					((PaymentResponse)this.myResponse).WriteResponseElement(pWriter, Constants.PAYM_RS); 
				} 
				else if (this.myResponse is PaymentModResponse) 
				{ 
					((PaymentModResponse)this.myResponse).WritePaymentModResponse(pWriter, Constants.PAYM_MOD_RS); 
				} 
				else if (this.myResponse is PaymentCancelResponse) 
				{ 
					((PaymentCancelResponse)this.myResponse).WritePaymentCancelResponse(pWriter, Constants.PAYM_CANCEL_RS); 
				} 
			} 

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
