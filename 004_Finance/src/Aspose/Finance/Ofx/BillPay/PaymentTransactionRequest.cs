using System; 
using System.Xml; 
namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server: PMTTRNRQ
	/// </summary> 
	public class PaymentTransactionRequest : AbstractTransactionRequest 
	{ 
		#region Fields 
		private OfxExtensionType myOfxExtension; 
		private AbstractPaymentRequest myRequest; 
		#endregion Fields 


		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="PaymentTransactionRequest" /> class.
		/// </summary> 
		public PaymentTransactionRequest() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="PaymentTransactionRequest" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal PaymentTransactionRequest(XmlNode pNode) :
			base(pNode)
		{ 
			// Only one request is kept. If more than one request element is present, the last one
			// replaces the earlier ones.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals("OFXEXTENSION")) 
				{ 
					this.OfxExtension = new OfxExtensionType(node); 
				} 

				else if (node.LocalName.Equals(Constants.PAYM_RQ)) 
				{ 
					// The element name picks the concrete type: new payment, modification or
					// cancellation.
					this.Request = new PaymentRequest(node); 
				} 

				else if (node.LocalName.Equals(Constants.PAYM_MOD_RQ)) 
				{ 
					this.Request = new PaymentModRequest(node); 
				} 

				else if (node.LocalName.Equals(Constants.PAYM_CANCEL_RQ)) 
				{ 
					this.Request = new PaymentCancelRequest(node); 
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
		/// One of: <br />
		/// PMTRQ, PMTMODRQ or PMTCANCELRQ.
		/// </summary> 
		public AbstractPaymentRequest Request 
		{ 
			// The object holds one of PaymentRequest, PaymentModRequest or PaymentCancelRequest.
			// Writing recognizes only these three types.
			get 
			{
				return this.myRequest;
			}

			set
			{
				this.myRequest = value;
			}
		} 
		#endregion Public Properties 


		#region Methods 

		/// <summary> 
		/// Build output 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteTransactionRequestElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			pWriter.WriteStartElement(pElementName); 
			base.WriteXml(pWriter); 

			if (this.myOfxExtension != null) 
			{ 
				this.myOfxExtension.SerializeExtension(pWriter, Constants.OFXEXTENSION); 
			} 

			// The write dispatches on the runtime type, because each type has its own writer. Any
			// other subclass is silently left out of the output.
			if (this.myRequest != null) 
			{ 
				if (this.myRequest is PaymentRequest) 
				{ 
					((PaymentRequest)this.myRequest).WritePaymentRequest(pWriter, Constants.PAYM_RQ); 
				} 
				else if (this.myRequest is PaymentModRequest) 
				{ 
					((PaymentModRequest)this.myRequest).WritePaymentModRequest(pWriter, Constants.PAYM_MOD_RQ); 
				} 
				else if (this.myRequest is PaymentCancelRequest) 
				{ 
					((PaymentCancelRequest)this.myRequest).WritePaymentCancelRequest(pWriter, Constants.PAYM_CANCEL_RQ); 
				} 
			} 

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
