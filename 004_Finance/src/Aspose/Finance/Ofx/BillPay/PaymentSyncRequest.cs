using System; 
using System.Collections.Generic; 
using System.Xml; 
namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server: PAYMENTSyncRequest
	/// </summary> 
	public class PaymentSyncRequest : AbstractSyncRequest 
	{ 
		#region Fields 
		private BankAccount myBankAccountFrom; 
		private OfxExtensionType myOfxExtension; 
		private List<PaymentTransactionRequest> myPaymentTransactionRequests; 
		#endregion Fields 


		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="PaymentSyncRequest" /> class.
		/// </summary> 
		public PaymentSyncRequest() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="PaymentSyncRequest" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal PaymentSyncRequest(XmlNode pNode) :
			base(pNode)
		{ 
			// The transaction requests are appended in document order. Any other child, including
			// the base-class elements, is left to the base constructor.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals("BANKACCTFROM")) 
				{ 
					this.BankAccountFrom = new BankAccount(node); 
				} 

				else if (node.LocalName.Equals("OFXEXTENSION")) 
				{ 
					OfxExtension = new OfxExtensionType(node); 
				} 

				else if (node.LocalName.Equals("PMTTRNRQ")) 
				{ 
					// The getter creates the list on first use, so parsing adds to the list held
					// by the instance.
					this.PaymentTransactionRequests.Add(new PaymentTransactionRequest(node)); 
				} 
			} 
		} 
		#endregion Constructors 

		#region Public Properties 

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
		/// Gets or sets the payment transaction requests.
		/// </summary> 
		public List<PaymentTransactionRequest> PaymentTransactionRequests 
		{ 
			// The list is created lazily, so reading this property never returns null. A caller
			// can set it to null, and the next read then replaces it with an empty list.
			get 
			{
				if (this.myPaymentTransactionRequests == null)
				{
					this.myPaymentTransactionRequests = new List<PaymentTransactionRequest>();
				}

				return this.myPaymentTransactionRequests;
			}

			set
			{
				this.myPaymentTransactionRequests = value;
			}
		}
		#endregion Public Properties 


		#region Methods 

		/// <summary> 
		/// Build output 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteSyncRequestElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			pWriter.WriteStartElement(pElementName); 
			// The base sync fields must come before the account and the transactions inside the
			// element.
			base.WriteXml(pWriter); 

			if (this.myBankAccountFrom != null) 
			{ 
				this.myBankAccountFrom.WriteXmlElement(pWriter, Constants.BANKACCOUNT_FROM); 
			} 

			if (this.myOfxExtension != null) 
			{ 
				this.myOfxExtension.SerializeExtension(pWriter, Constants.OFXEXTENSION); 
			} 

			// The backing field is checked directly so that writing does not create an empty list.
			// With no items, no transaction elements are written.
			if (this.myPaymentTransactionRequests != null && this.myPaymentTransactionRequests.Count > 0) 
			{ 
				foreach (PaymentTransactionRequest item in this.myPaymentTransactionRequests) 
				{ 
					item.WriteTransactionRequestElement(pWriter, Constants.PAYMENT_TRANSACTION_REQUEST); 
				} 
			} 

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
