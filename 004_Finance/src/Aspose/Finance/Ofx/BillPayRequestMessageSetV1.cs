/*
 * Keeps a bill pay request message set as nine typed lists, one for each child element tag, and
 * converts it to and from XML. The XmlNode constructor sorts each child of the source element into
 * its list by local name, and each item is built from its own node. WriteRequests writes every
 * item back inside a single wrapping element. The property getters create lists on first use, but
 * the writer reads the fields directly, so a list that was never touched stays null and adds
 * nothing to the output. The writer emits the kinds in a fixed order, so the relative order of
 * different kinds in the source is not kept.
 */
namespace Aspose.Finance.Ofx
{
	using System;
	using System.Xml;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using Aspose.Finance.Ofx.BillPay;
	
	/// <summary>
	/// This class represents Bill Pay Request Message Set version 1.
	/// 4.5.1.2, 4.6.2.2, 4.7.2.2, 4.8.2.2, 4.9.2.2, 4.10.2.2, 4.11.2.2
	/// </summary>
	public class BillPayRequestMessageSetV1 : AbstractRequestMessageSet
	{
		/// <summary>
		/// Backing list for PAYEETRNRQ items. Like the eight fields after it, it stays null until
		/// its property getter runs or a value is assigned.
		/// </summary>
		List<PayeeTransactionRequest> payeeTransactionRequests;

		List<PayeeSyncRequest> payeeSyncRequests;

		List<PaymentTransactionRequest> paymentTransactionRequests;

		List<RecurringPaymentTransactionRequest> recurringPaymentTransactionRequests;

		List<PaymentInquiryTransactionRequest> paymentInquiryTransactionRequests;       

		List<PaymentMailTransactionRequest> paymentMailTransactionRequests;

		List<PaymentSyncRequest> paymentSyncRequests;

		List<RecurringPaymentSyncRequest> recurringPaymentSyncRequests;

		/// <summary>
		/// Last of the nine lists, and its kind is the last one that WriteRequests emits.
		/// </summary>
		List<PaymentMailSyncRequest> paymentMailSyncRequests;

		/// <summary>
		/// BillPayRequestMessageSetV1 constructor. This is default constructor.
		/// </summary>
		public BillPayRequestMessageSetV1()
		{
		}

		/// <summary>
		/// BillPayRequestMessageSetV1 constructor. This is constructor from xml node
		/// </summary>
		/// <param name="xmlNode">source xml node</param>
		internal BillPayRequestMessageSetV1(XmlNode xmlNode)
		{
			// Only direct children are examined; nested content is left to the item constructors.
			// A child whose local name matches none of the nine tags is skipped without error,
			// including text or whitespace nodes, whose local name is "#text".
			foreach (XmlNode tempNode in xmlNode.ChildNodes)
			{
				// String.Equals compares ordinally and is case-sensitive, so a namespace prefix is
				// ignored but a lower-case "payeetrnrq" would not match.
				if (tempNode.LocalName.Equals("PAYEETRNRQ"))
				{
					// Goes through the property rather than the field so the list is created on
					// first use. Repeated PAYEETRNRQ children are appended in document order.
					this.PayeeTransactionRequests.Add(new PayeeTransactionRequest(tempNode));
				}
				else if (tempNode.LocalName.Equals("PAYEESYNCRQ"))
				{
					this.PayeeSyncRequests.Add(new PayeeSyncRequest(tempNode));
				}
				else if (tempNode.LocalName.Equals("PMTTRNRQ"))
				{
					this.PaymentTransactionRequests.Add(new PaymentTransactionRequest(tempNode));
				}
				else if (tempNode.LocalName.Equals("RECURRPMTTRNRQ"))
				{
					// The whole local name is compared, so RECURRPMTTRNRQ never falls into the
					// PMTTRNRQ branch above even though it ends with that tag.
					this.RecurringPaymentTransactionRequests.Add(new RecurringPaymentTransactionRequest(tempNode));
				}
				else if (tempNode.LocalName.Equals("PMTINQTRNRQ"))
				{
					this.PaymentInquiryTransactionRequests.Add(new PaymentInquiryTransactionRequest(tempNode));
				}
				else if (tempNode.LocalName.Equals("PMTMAILTRNRQ"))
				{
					this.PaymentMailTransactionRequests.Add(new PaymentMailTransactionRequest(tempNode));
				}
				else if (tempNode.LocalName.Equals("PMTSYNCRQ"))
				{
					this.PaymentSyncRequests.Add(new PaymentSyncRequest(tempNode));
				}
				else if (tempNode.LocalName.Equals("RECURRPMTSYNCRQ"))
				{
					this.RecurringPaymentSyncRequests.Add(new RecurringPaymentSyncRequest(tempNode));
				}
				else if (tempNode.LocalName.Equals("PMTMAILSYNCRQ"))
				{
					this.PaymentMailSyncRequests.Add(new PaymentMailSyncRequest(tempNode));
				}
			}
		}

		/// <summary>
		/// Gets and sets PayeeTransactionRequest list element of aggregate.
		/// </summary> 
		public List<PayeeTransactionRequest> PayeeTransactionRequests
		{
			[DebuggerStepThrough()]
			get
			{
				// Because the list is created lazily, this getter never returns null. On a fresh
				// object the first read allocates an empty list, and after the setter stores null
				// the next read allocates a new empty one.
				if (this.payeeTransactionRequests == null)
				{
					this.payeeTransactionRequests = new List<PayeeTransactionRequest>();
				}

				return this.payeeTransactionRequests;
			}
			
			[DebuggerStepThrough()]
			set
			{
				// The assigned list is stored by reference, so later changes the caller makes
				// through its own reference show up here and in the written output.
				this.payeeTransactionRequests = value;
			}
		}
		/// <summary>
		/// Gets and sets PayeeSyncRequest list element of aggregate.
		/// </summary>
		public List<PayeeSyncRequest> PayeeSyncRequests
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.payeeSyncRequests == null)
				{
					this.payeeSyncRequests = new List<PayeeSyncRequest>();
				}

				return this.payeeSyncRequests;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.payeeSyncRequests = value;
			}
		}
		/// <summary>
		/// Gets and sets PaymentTransactionRequest list element of aggregate.
		/// </summary>
		public List<PaymentTransactionRequest> PaymentTransactionRequests
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.paymentTransactionRequests == null)
				{
					this.paymentTransactionRequests = new List<PaymentTransactionRequest>();
				}

				return this.paymentTransactionRequests;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.paymentTransactionRequests = value;
			}
		}
		/// <summary>
		/// Gets and sets RecurringPaymentTransactionRequest list element of aggregate.
		/// </summary>
		public List<RecurringPaymentTransactionRequest> RecurringPaymentTransactionRequests
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.recurringPaymentTransactionRequests == null)
				{
					this.recurringPaymentTransactionRequests = new List<RecurringPaymentTransactionRequest>();
				}

				return this.recurringPaymentTransactionRequests;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.recurringPaymentTransactionRequests = value;
			}
		}
		/// <summary>
		/// Gets and sets PaymentInquiryTransactionRequest list element of aggregate.
		/// </summary>
		public List<PaymentInquiryTransactionRequest> PaymentInquiryTransactionRequests
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.paymentInquiryTransactionRequests == null)
				{
					this.paymentInquiryTransactionRequests = new List<PaymentInquiryTransactionRequest>();
				}

				return this.paymentInquiryTransactionRequests;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.paymentInquiryTransactionRequests = value;
			}
		}
		/// <summary>
		/// Gets and sets PaymentMailTransactionRequest list element of aggregate.
		/// </summary>
		public List<PaymentMailTransactionRequest> PaymentMailTransactionRequests
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.paymentMailTransactionRequests == null)
				{
					this.paymentMailTransactionRequests = new List<PaymentMailTransactionRequest>();
				}

				return this.paymentMailTransactionRequests;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.paymentMailTransactionRequests = value;
			}
		}
		/// <summary>
		/// Gets and sets PaymentSyncRequest list element of aggregate.
		/// </summary>
		public List<PaymentSyncRequest> PaymentSyncRequests
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.paymentSyncRequests == null)
				{
					this.paymentSyncRequests = new List<PaymentSyncRequest>();
				}

				return this.paymentSyncRequests;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.paymentSyncRequests = value;
			}
		}
		/// <summary>
		/// Gets and sets RecurringPaymentSyncRequest list element of aggregate.
		/// </summary>
		public List<RecurringPaymentSyncRequest> RecurringPaymentSyncRequests
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.recurringPaymentSyncRequests == null)
				{
					this.recurringPaymentSyncRequests = new List<RecurringPaymentSyncRequest>();
				}

				return this.recurringPaymentSyncRequests;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.recurringPaymentSyncRequests = value;
			}
		}
		/// <summary>
		/// Gets and sets PaymentMailSyncRequest list element of aggregate.
		/// </summary>
		public List<PaymentMailSyncRequest> PaymentMailSyncRequests
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.paymentMailSyncRequests == null)
				{
					this.paymentMailSyncRequests = new List<PaymentMailSyncRequest>();
				}

				return this.paymentMailSyncRequests;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.paymentMailSyncRequests = value;
			}
		}

		/// <summary>
		/// writes xml content into the xml text writer
		/// </summary>
		/// <param name="xmlTextWriter">text writer object</param>
		/// <param name="nameTag">name of the element to write</param>
		internal void WriteRequests(XmlTextWriter xmlTextWriter, string nameTag)
		{
			// The wrapping element is always written, so an object with no items still produces an
			// empty element named by nameTag.
			xmlTextWriter.WriteStartElement(nameTag);

			// Reads the field instead of the property so that writing never allocates lists. A
			// null list and an empty list both write nothing for this kind.
			if (this.payeeTransactionRequests != null && this.payeeTransactionRequests.Count > 0)
			{
				foreach (PayeeTransactionRequest tempPayeeTransactionRequest in this.payeeTransactionRequests)
				{
					// Each item writes its own element under the tag passed here. The tags match
					// the ones the XmlNode constructor recognises, so the output can be read back
					// into the same lists.
					tempPayeeTransactionRequest.WritePayeeTransactionRequest(xmlTextWriter, "PAYEETRNRQ");
				}                
			}
			if (this.payeeSyncRequests != null && this.payeeSyncRequests.Count > 0)
			{
				foreach (PayeeSyncRequest tempPayeeSyncRequest in this.payeeSyncRequests)
				{
					tempPayeeSyncRequest.WritePayeeSyncRequest(xmlTextWriter, "PAYEESYNCRQ");
				}                
			}
			// Kinds are written in this fixed order whatever the source order was. For example,
			// the children PMTTRNRQ, PAYEETRNRQ, PMTTRNRQ are read into two lists and written back
			// as PAYEETRNRQ followed by both PMTTRNRQ elements.
			if (this.paymentTransactionRequests != null && this.paymentTransactionRequests.Count > 0)
			{
				foreach (PaymentTransactionRequest tempPaymentTransactionRequest in this.paymentTransactionRequests)
				{
					tempPaymentTransactionRequest.WriteTransactionRequestElement(xmlTextWriter, "PMTTRNRQ");
				}                
			}
			if (this.recurringPaymentTransactionRequests != null && this.recurringPaymentTransactionRequests.Count > 0)
			{
				foreach (RecurringPaymentTransactionRequest tempRecurringPaymentTransactionRequest in this.recurringPaymentTransactionRequests)
				{
					tempRecurringPaymentTransactionRequest.WriteTransactionRequestElement(xmlTextWriter, "RECURRPMTTRNRQ");
				}                
			}
			if (this.paymentInquiryTransactionRequests != null && this.paymentInquiryTransactionRequests.Count > 0)
			{
				foreach (PaymentInquiryTransactionRequest tempPaymentInquiryTransactionRequest in this.paymentInquiryTransactionRequests)
				{
					tempPaymentInquiryTransactionRequest.WritePaymentInquiryTransactionRequest(xmlTextWriter, "PMTINQTRNRQ");
				}                
			}
			if (this.paymentMailTransactionRequests != null && this.paymentMailTransactionRequests.Count > 0)
			{
				foreach (PaymentMailTransactionRequest tempPaymentMailTransactionRequest in this.paymentMailTransactionRequests)
				{
					tempPaymentMailTransactionRequest.WritePaymentMailTransactionRequest(xmlTextWriter, "PMTMAILTRNRQ");
				}                
			}
			// The write order follows the field declaration order, so payment sync items always
			// come after every payment mail transaction item.
			if (this.paymentSyncRequests != null && this.paymentSyncRequests.Count > 0)
			{
				foreach (PaymentSyncRequest tempPaymentSyncRequest in this.paymentSyncRequests)
				{
					tempPaymentSyncRequest.WriteSyncRequestElement(xmlTextWriter, "PMTSYNCRQ");
				}                
			}
			if (this.recurringPaymentSyncRequests != null && this.recurringPaymentSyncRequests.Count > 0)
			{
				foreach (RecurringPaymentSyncRequest tempRecurringPaymentSyncRequest in this.recurringPaymentSyncRequests)
				{
					tempRecurringPaymentSyncRequest.WriteSyncRequestElement(xmlTextWriter, "RECURRPMTSYNCRQ");
				}                
			}
			if (this.paymentMailSyncRequests != null && this.paymentMailSyncRequests.Count > 0)
			{
				foreach (PaymentMailSyncRequest tempPaymentMailSyncRequest in this.paymentMailSyncRequests)
				{
					tempPaymentMailSyncRequest.WritePaymentMailSyncRequest(xmlTextWriter, "PMTMAILSYNCRQ");
				}                
			}

			// Closes the element opened at the start. If an item's writer throws, this line is
			// skipped and the writer is left with an open element.
			xmlTextWriter.WriteEndElement();
		}
	}
}
