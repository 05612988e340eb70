using System; 
using System.Xml; 
namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server.  - RPMTCANCELRQ
	/// </summary> 
	public class RecurringPaymentCancelRequest : AbstractRecurringPaymentRequest 
	{ 
		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentCancelRequest" /> class.
		/// </summary> 
		public RecurringPaymentCancelRequest() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentCancelRequest" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal RecurringPaymentCancelRequest(XmlNode pNode)
		{ 
			// This constructor does not call the XmlNode base constructor, so only the server id
			// and the cancel-pending flag are read.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals(Constants.REFERENCE_SERVER_ID)) 
				{ 
					ReferenceServerId = node.InnerText; 
				} 

				else if (node.LocalName.Equals(Constants.CANCELED_PENDING)) 
				{ 
					// If the element is missing, CancelPending stays false.
					CancelPending = InvariantFormatter.ParseBoolean(node.InnerText); 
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
		/// Gets or sets a value indicating whether [cancel pending].
		/// </summary> 
		public bool CancelPending { get; set; } 
		#endregion Public Properties 


		#region Methods 

		/// <summary> 
		/// Serialize data to xml. 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteCancelRequestElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			pWriter.WriteStartElement(pElementName); 


			if (this.ReferenceServerId != null) 
			{ 
				pWriter.WriteElementString(Constants.REFERENCE_SERVER_ID, this.ReferenceServerId); 
			} 


			// The flag is always written, so a request that never set it is written as false.
			pWriter.WriteElementString(Constants.CANCELED_PENDING, InvariantFormatter.ToInvariantString(this.CancelPending)); 


			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
