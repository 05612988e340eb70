/*
 * Wraps one recurring-payment request in a transaction element, reading it from XML and writing it
 * back out. The XML constructor runs the base constructor on the node, then scans the child
 * elements: an extension element fills OfxExtension, and each of three request element names
 * creates the matching new, modify or cancel request object. Writing mirrors this order: open the
 * element, write the base content, then the extension, then the request chosen by its runtime
 * type.
 */
using System; 
using System.Xml; 

namespace Aspose.Finance.Ofx.BillPay 
{ 
	/// <summary> 
	/// Synchronizing the BP model with the server. - RPMTTRNRQ
	/// </summary> 
	public class RecurringPaymentTransactionRequest : AbstractTransactionRequest 
	{ 
		#region Fields 
		private OfxExtensionType myOfxExtension; 
		private AbstractRecurringPaymentRequest myRequest; 
		#endregion Fields 


		#region Constructors 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentTransactionRequest" /> class.
		/// </summary> 
		public RecurringPaymentTransactionRequest() 
		{ 
		} 

		/// <summary> 
		/// Initializes a new instance of the <see cref="RecurringPaymentTransactionRequest" /> class.
		/// </summary> 
		/// <param name="pNode">The node.</param> 
		internal RecurringPaymentTransactionRequest(XmlNode pNode) :
			base(pNode)
		{ 
			// Child elements with any other name are skipped.
			foreach (XmlNode node in pNode.ChildNodes) 
			{ 
				if (node.LocalName.Equals(Constants.OFXEXTENSION)) 
				{ 
					OfxExtension = new OfxExtensionType(node); 
				} 

				else if (node.LocalName.Equals(Constants.RECURR_PAYMENT_RQ)) 
				{ 
					// Each matching element replaces Request, so if several request elements
					// appear, the last one is kept.
					Request = new RecurringPaymentRequest(node); 
				} 

				else if (node.LocalName.Equals(Constants.RECURR_PAYMENT_MOD_RQ)) 
				{ 
					Request = new RecurringPaymentModRequest(node); 
				} 

				else if (node.LocalName.Equals(Constants.RECURR_PAYMENT_CANCEL_RQ)) 
				{ 
					Request = new RecurringPaymentCancelRequest(node); 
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
		/// When filled from XML, this holds a RecurringPaymentRequest, RecurringPaymentModRequest
		/// or RecurringPaymentCancelRequest.
		/// </summary>
		public AbstractRecurringPaymentRequest Request 
		{ 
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
			// The base content is written right after the start tag, so it lands inside this
			// element and ahead of the extension and request.
			base.WriteXml(pWriter); 

			if (this.myOfxExtension != null) 
			{ 
				this.myOfxExtension.SerializeExtension(pWriter, Constants.OFXEXTENSION); 
			} 

			if (this.myRequest != null) 
			{ 
				// Only these three subtypes produce output; a request of any other type leaves the
				// element without a request child.
				if (this.myRequest is RecurringPaymentRequest) 
				{ 
					((RecurringPaymentRequest)this.myRequest).WriteRequestElement(pWriter, Constants.RECURR_PAYMENT_RQ); 
				} 
				else if (this.myRequest is RecurringPaymentModRequest) 
				{ 
					((RecurringPaymentModRequest)this.myRequest).WriteModRequestElement(pWriter, Constants.RECURR_PAYMENT_MOD_RQ); 
				} 
				else if (this.myRequest is RecurringPaymentCancelRequest) 
				{ 
					((RecurringPaymentCancelRequest)this.myRequest).WriteCancelRequestElement(pWriter, Constants.RECURR_PAYMENT_CANCEL_RQ); 
				} 
			} 

			pWriter.WriteEndElement(); 
		} 
		#endregion Methods 
	} 
} 
