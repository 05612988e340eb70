using System; 
using System.Collections.Generic; 
using System.Xml; 

namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server: RPMTSyncRequest
	/// </summary> 
	public class RecurringPaymentSyncRequest : AbstractSyncRequest 
	{ 
		#region Fields 
		private BankAccount myBankAccountFrom; 
		private OfxExtensionType myOfxExtension; 
		private List<RecurringPaymentTransactionRequest> myRecurringPaymentTransactionRequests; 
		#endregion Fields 


		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentSyncRequest" /> class.
		/// </summary> 
		public RecurringPaymentSyncRequest() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentSyncRequest" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal RecurringPaymentSyncRequest(XmlNode pNode) :
			base(pNode)
		{ 
			// Transaction requests are appended in document order. Other elements are left to the
			// base constructor.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals(Constants.BANKACCOUNT_FROM)) 
				{ 
					BankAccountFrom = new BankAccount(node); 
				} 

				else if (node.LocalName.Equals(Constants.OFXEXTENSION)) 
				{ 
					OfxExtension = new OfxExtensionType(node); 
				} 

				else if (node.LocalName.Equals(Constants.RECURR_PAYMENT_TRANSACTION_REQUEST)) 
				{ 
					RecurringPaymentTransactionRequests.Add(new RecurringPaymentTransactionRequest(node)); 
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
		/// Gets or sets the recurring payment transaction requests.
		/// </summary> 
		public List<RecurringPaymentTransactionRequest> RecurringPaymentTransactionRequests 
		{ 
			// The list is created lazily, so reading this property never returns null.
			get
			{
				if (this.myRecurringPaymentTransactionRequests == null)
				{
					this.myRecurringPaymentTransactionRequests = new List<RecurringPaymentTransactionRequest>();
				}

				return this.myRecurringPaymentTransactionRequests;
			}

			set
			{
				this.myRecurringPaymentTransactionRequests = value;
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
			// The base sync fields must come before the account, the extension and the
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

			// The field is checked directly so that writing does not create the list. An empty
			// list writes no transactions.
			if (this.myRecurringPaymentTransactionRequests != null && this.myRecurringPaymentTransactionRequests.Count > 0) 
			{ 
				foreach (RecurringPaymentTransactionRequest item in this.myRecurringPaymentTransactionRequests) 
				{ 
					item.WriteTransactionRequestElement(pWriter, Constants.RECURR_PAYMENT_TRANSACTION_REQUEST); 
				} 
			} 

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
