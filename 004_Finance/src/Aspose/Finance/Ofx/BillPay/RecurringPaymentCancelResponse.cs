using System; 
using System.Xml; 
namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server: RPMTCANCELRS
	/// </summary> 
	public class RecurringPaymentCancelResponse : AbstractRecurringPaymentResponse 
	{ 
		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentCancelResponse" /> class.
		/// </summary> 
		public RecurringPaymentCancelResponse() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentCancelResponse" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal RecurringPaymentCancelResponse(XmlNode pNode) :
			base(pNode)
		{ 
			// Only the cancel-pending flag is read here. The base constructor handles the
			// recurring server id.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals(Constants.CANCELED_PENDING)) 
				{ 
					// If the element is missing, CanPending stays false.
					CanPending = InvariantFormatter.ParseBoolean(node.InnerText); 
				} 
			} 
		} 
		#endregion Constructors 

		#region Public Properties 

		/// <summary> 
		/// Gets or sets a value indicating whether this <see cref="RecurringPaymentCancelResponse" /> is can pending.
		/// </summary> 
		/// <value> <c>true</c> if can pending; otherwise, <c>false</c>.</value> 
		public bool CanPending { get; set; } 
		#endregion Public Properties 

		#region Methods 

		/// <summary> 
		/// Build output 
		/// </summary> 
		/// <param name="pWriter">The writer.</param> 
		/// <param name="pElementName">Name of the element.</param> 
		internal void WriteCancelResponseElement(XmlTextWriter pWriter, string pElementName) 
		{ 
			pWriter.WriteStartElement(pElementName); 
			// The recurring server id from the base class must come first, before the flag.
			this.WriteRecurringServerId(pWriter); 

			// The flag is always written, even when it was never parsed.
			pWriter.WriteElementString(Constants.CANCELED_PENDING, InvariantFormatter.ToInvariantString(this.CanPending)); 

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
