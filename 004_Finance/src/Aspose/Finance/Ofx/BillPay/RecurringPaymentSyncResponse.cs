using System; 
using System.Collections.Generic; 
using System.Xml; 
namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server.  - RPMTSYNCRS
	/// </summary> 
	public class RecurringPaymentSyncResponse : AbstractSyncResponse 
	{ 
		#region Fields 
		private List<RecurringPaymentTransactionResponse> myRecurringPaymentTransactionResponses; 
		#endregion Fields 

		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentSyncResponse" /> class.
		/// </summary> 
		public RecurringPaymentSyncResponse() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentSyncResponse" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal RecurringPaymentSyncResponse(XmlNode pNode) :
			base(pNode)
		{ 
			// Transaction responses are appended in document order through the lazily created
			// list.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals(Constants.BANKACCOUNT_FROM)) 
				{ 
					this.BankAccountFrom = new BankAccount(node); 
				} 

				else if (node.LocalName.Equals(Constants.OFXEXTENSION)) 
				{ 
					this.OfxExtension = new OfxExtensionType(node); 
				} 

				else if (node.LocalName.Equals(Constants.RECURR_PAYMENT_TRANSACTION_RESPONSE)) 
				{ 
					this.RecurringPaymentTransactionResponses.Add(new RecurringPaymentTransactionResponse(node)); 
				} 

			} 
		} 
		#endregion Constructors 

		#region Public Properties 

		/// <summary> 
		/// Gets or sets the bank account from.
		/// </summary> 
		public BankAccount BankAccountFrom { get; set; } 

		/// <summary> 
		/// Gets or sets the ofx extension.
		/// </summary> 
		public OfxExtensionType OfxExtension { get; set; } 

		/// <summary> 
		/// Gets or sets the recurring payment transaction responses.
		/// </summary> 
		public List<RecurringPaymentTransactionResponse> RecurringPaymentTransactionResponses 
		{ 
			// The list is created lazily, so reading it never returns null.
			get
			{
				if (this.myRecurringPaymentTransactionResponses == null)
				{
					this.myRecurringPaymentTransactionResponses = new List<RecurringPaymentTransactionResponse>();
				}

				return this.myRecurringPaymentTransactionResponses;
			}

			set
			{
				this.myRecurringPaymentTransactionResponses = value;
			}
		}
		#endregion Public Properties 

		#region Methods 

		/// <summary> 
		/// Build output 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteSyncResponseElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			pWriter.WriteStartElement(pElementName); 
			// The base sync fields are written first.
			this.WriteXml(pWriter); 

			if (this.BankAccountFrom != null) 
			{ 
				this.BankAccountFrom.WriteXmlElement(pWriter, Constants.BANKACCOUNT_FROM); 
			} 

			if (this.OfxExtension != null) 
			{ 
				this.OfxExtension.SerializeExtension(pWriter, Constants.OFXEXTENSION); 
			} 

			// The field is read directly so that no empty list is created during writing.
			if (this.myRecurringPaymentTransactionResponses != null && this.myRecurringPaymentTransactionResponses.Count > 0) 
			{ 
				foreach (RecurringPaymentTransactionResponse item in this.myRecurringPaymentTransactionResponses) 
				{ 
					item.WriteTransactionResponseElement(pWriter, Constants.RECURR_PAYMENT_TRANSACTION_RESPONSE); 
				} 
			} 

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
