using System; 
using System.Collections.Generic; 
using System.Xml; 
namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server: PAYMENTSYNCResponse
	/// </summary> 
	public class PaymentSyncResponse : AbstractSyncResponse 
	{ 
		private BankAccount myBankAccountFrom; 
		private OfxExtensionType myOfxExtension; 
		private List<PaymentTransactionResponse> myPaymentTransactionResponses; 

		/// <summary> 
		/// Initializes a new instance of the <see cref="PaymentSyncResponse" /> class.
		/// </summary> 
		public PaymentSyncResponse() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="PaymentSyncResponse" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal PaymentSyncResponse(XmlNode pNode) :
			base(pNode)
		{ 
			// This parses the same way as the request side, but collects PMTTRNRS wrappers into
			// PaymentTransactionResponses in document order.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals("BANKACCTFROM")) 
				{ 
					this.BankAccountFrom = new BankAccount(node); 
				} 

				else if (node.LocalName.Equals("OFXEXTENSION")) 
				{ 
					this.OfxExtension = new OfxExtensionType(node); 
				} 

				else if (node.LocalName.Equals("PMTTRNRS")) 
				{ 
					this.PaymentTransactionResponses.Add(new PaymentTransactionResponse(node)); 
				} 
			} 
		} 

		/// <summary> 
		/// Gets or sets the bank account from.
		/// </summary> 
		public BankAccount BankAccountFrom 
		{ 
			get 
			{
				return this.myBankAccountFrom;
			}

			set
			{
				this.myBankAccountFrom = value;
			}
		} 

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
		/// Gets or sets the payment transaction responses.
		/// </summary> 
		public List<PaymentTransactionResponse> PaymentTransactionResponses 
		{ 
			// The list is created lazily, so reading it is never null and adding to it needs no
			// setup.
			get 
			{
				if (this.myPaymentTransactionResponses == null)
				{
					this.myPaymentTransactionResponses = new List<PaymentTransactionResponse>();
				}

				return this.myPaymentTransactionResponses;
			}

			set
			{
				this.myPaymentTransactionResponses = value;
			}
		}

		/// <summary> 
		/// Build output 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteSyncResponseElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			pWriter.WriteStartElement(pElementName); 
			// The base sync fields are written before the account, the extension and the
			// transactions.
			base.WriteXml(pWriter); 

			if (this.myBankAccountFrom != null) 
			{ 
				this.myBankAccountFrom.WriteXmlElement(pWriter, Constants.BANKACCOUNT_FROM); 
			} 

			if (this.myOfxExtension != null) 
			{ 
				this.myOfxExtension.SerializeExtension(pWriter, Constants.OFXEXTENSION); 
			} 

			// The field is read directly so that writing never creates the list. When the list is
			// empty, nothing is written.
			if (this.myPaymentTransactionResponses != null && this.myPaymentTransactionResponses.Count > 0) 
			{ 
				foreach (PaymentTransactionResponse item in this.myPaymentTransactionResponses) 
				{ 
					item.WriteTransactionResponseElement(pWriter, Constants.PAYMENT_TRANSACTION_RESPONSE); 
				} 
			} 

			pWriter.WriteEndElement(); 
		} 
	} 
} 
