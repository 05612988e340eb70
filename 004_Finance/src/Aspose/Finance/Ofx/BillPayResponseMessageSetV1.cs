/*
 * Keeps a bill pay response message set as nine typed lists, one for each response element tag,
 * and mirrors the request set in how it parses and writes. The XmlNode constructor reads each
 * direct child of the source element, picks a list by the child's local name and builds the item
 * from that child node. WriteResponses wraps all items in one element named by the caller. The
 * getters create lists lazily, while the writer checks the fields, so kinds that were never read
 * or assigned leave no trace in the output. The output groups items by kind in a fixed order,
 * which can differ from the order they had in the source.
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
	/// This class represents Bill Pay Response Message Set version 1. 
	/// 4.5.1.2, 4.6.2.2, 4.7.2.2, 4.8.2.2, 4.9.2.2, 4.10.2.2, 4.11.2.2
	/// </summary>
	public class BillPayResponseMessageSetV1 : AbstractResponseMessageSet
	{
		/// <summary>
		/// Backing list for PAYEETRNRS items. It and the eight fields after it are null until first
		/// read through a property or assigned.
		/// </summary>
		List<PayeeTransactionResponse> payeeTransactionResponses;

		List<PayeeSyncResponse> payeeSyncResponses;

		List<PaymentTransactionResponse> paymentTransactionResponses;

		List<RecurringPaymentTransactionResponse> recurringPaymentTransactionResponses;

		List<PaymentInquiryTransactionResponse> paymentInquiryTransactionResponses;       

		List<PaymentMailTransactionResponse> paymentMailTransactionResponses;

		List<PaymentSyncResponse> paymentSyncResponses;

		List<RecurringPaymentSyncResponse> recurringPaymentSyncResponses;

		/// <summary>
		/// Final list in both the declaration order and the output order.
		/// </summary>
		List<PaymentMailSyncResponse> paymentMailSyncResponses;

		/// <summary>
		/// BillPayResponseMessageSetV1 constructor. This is default constructor
		/// </summary>
		public BillPayResponseMessageSetV1()
		{
		}
		
		/// <summary>
		/// BillPayResponseMessageSetV1 constructor.
		/// </summary>
		/// <param name="xmlNode">source xml node</param>
		internal BillPayResponseMessageSetV1(XmlNode xmlNode)
		{
			// Only direct children are visited. Unrecognised names, including "#text" for text and
			// whitespace nodes, fall through every branch and are dropped silently.
			foreach (XmlNode tempNode in xmlNode.ChildNodes)
			{
				// The comparison is ordinal and case-sensitive on the local name, so prefixed
				// elements match but tags in different letter case are ignored.
				if (tempNode.LocalName.Equals("PAYEETRNRS"))
				{
					// Adding through the property creates the list on demand. Several PAYEETRNRS
					// children accumulate in the order they appear.
					this.PayeeTransactionResponses.Add(new PayeeTransactionResponse(tempNode));
				}
				else if (tempNode.LocalName.Equals("PAYEESYNCRS"))
				{
					this.PayeeSyncResponses.Add(new PayeeSyncResponse(tempNode));
				}
				else if (tempNode.LocalName.Equals("PMTTRNRS"))
				{
					this.PaymentTransactionResponses.Add(new PaymentTransactionResponse(tempNode));
				}
				else if (tempNode.LocalName.Equals("RECURRPMTTRNRS"))
				{
					// Exact comparison keeps RECURRPMTTRNRS separate from PMTTRNRS, since a suffix
					// match is never tried.
					this.RecurringPaymentTransactionResponses.Add(new RecurringPaymentTransactionResponse(tempNode));
				}
				else if (tempNode.LocalName.Equals("PMTINQTRNRS"))
				{
					this.PaymentInquiryTransactionResponses.Add(new PaymentInquiryTransactionResponse(tempNode));
				}
				else if (tempNode.LocalName.Equals("PMTMAILTRNRS"))
				{
					this.PaymentMailTransactionResponses.Add(new PaymentMailTransactionResponse(tempNode));
				}
				else if (tempNode.LocalName.Equals("PMTSYNCRS"))
				{
					this.PaymentSyncResponses.Add(new PaymentSyncResponse(tempNode));
				}
				else if (tempNode.LocalName.Equals("RECURRPMTSYNCRS"))
				{
					this.RecurringPaymentSyncResponses.Add(new RecurringPaymentSyncResponse(tempNode));
				}
				else if (tempNode.LocalName.Equals("PMTMAILSYNCRS"))
				{
					this.PaymentMailSyncResponses.Add(new PaymentMailSyncResponse(tempNode));
				}
			}
		}

		/// <summary>
		/// Gets and sets PayeeTransactionResponse list element of aggregate.
		/// </summary>
		public List<PayeeTransactionResponse> PayeeTransactionResponses
		{
			[DebuggerStepThrough()]
			get
			{
				// The getter never returns null. A fresh object, or one whose list was set to
				// null, gets a new empty list on this read, and that list is then kept in the
				// field.
				if (this.payeeTransactionResponses == null)
				{
					this.payeeTransactionResponses = new List<PayeeTransactionResponse>();
				}

				return this.payeeTransactionResponses;
			}
			
			[DebuggerStepThrough()]
			set
			{
				// The caller's list is kept by reference rather than copied, so edits made through
				// it later are reflected when writing.
				this.payeeTransactionResponses = value;
			}
		}
		/// <summary>
		/// Gets and sets PayeeSyncResponse list element of aggregate.
		/// </summary>
		public List<PayeeSyncResponse> PayeeSyncResponses
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.payeeSyncResponses == null)
				{
					this.payeeSyncResponses = new List<PayeeSyncResponse>();
				}

				return this.payeeSyncResponses;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.payeeSyncResponses = value;
			}
		}
		/// <summary>
		/// Gets and sets PaymentTransactionResponse list element of aggregate.
		/// </summary>
		public List<PaymentTransactionResponse> PaymentTransactionResponses
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.paymentTransactionResponses == null)
				{
					this.paymentTransactionResponses = new List<PaymentTransactionResponse>();
				}

				return this.paymentTransactionResponses;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.paymentTransactionResponses = value;
			}
		}
		/// <summary>
		/// Gets and sets RecurringPaymentTransactionResponse list element of aggregate.
		/// </summary>
		public List<RecurringPaymentTransactionResponse> RecurringPaymentTransactionResponses
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.recurringPaymentTransactionResponses == null)
				{
					this.recurringPaymentTransactionResponses = new List<RecurringPaymentTransactionResponse>();
				}

				return this.recurringPaymentTransactionResponses;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.recurringPaymentTransactionResponses = value;
			}
		}
		/// <summary>
		/// Gets and sets PaymentInquiryTransactionResponse list element of aggregate.
		/// </summary>
		public List<PaymentInquiryTransactionResponse> PaymentInquiryTransactionResponses
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.paymentInquiryTransactionResponses == null)
				{
					this.paymentInquiryTransactionResponses = new List<PaymentInquiryTransactionResponse>();
				}

				return this.paymentInquiryTransactionResponses;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.paymentInquiryTransactionResponses = value;
			}
		}
		/// <summary>
		/// Gets and sets PaymentMailTransactionResponse list element of aggregate.
		/// </summary>
		public List<PaymentMailTransactionResponse> PaymentMailTransactionResponses
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.paymentMailTransactionResponses == null)
				{
					this.paymentMailTransactionResponses = new List<PaymentMailTransactionResponse>();
				}

				return this.paymentMailTransactionResponses;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.paymentMailTransactionResponses = value;
			}
		}
		/// <summary>
		/// Gets and sets PaymentSyncResponse list element of aggregate.
		/// </summary>
		public List<PaymentSyncResponse> PaymentSyncResponses
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.paymentSyncResponses == null)
				{
					this.paymentSyncResponses = new List<PaymentSyncResponse>();
				}

				return this.paymentSyncResponses;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.paymentSyncResponses = value;
			}
		}
		/// <summary>
		/// Gets and sets RecurringPaymentSyncResponse list element of aggregate.
		/// </summary>
		public List<RecurringPaymentSyncResponse> RecurringPaymentSyncResponses
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.recurringPaymentSyncResponses == null)
				{
					this.recurringPaymentSyncResponses = new List<RecurringPaymentSyncResponse>();
				}

				return this.recurringPaymentSyncResponses;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.recurringPaymentSyncResponses = value;
			}
		}
		/// <summary>
		/// Gets and sets PaymentMailSyncResponse list element of aggregate.
		/// </summary>
		public List<PaymentMailSyncResponse> PaymentMailSyncResponses
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.paymentMailSyncResponses == null)
				{
					this.paymentMailSyncResponses = new List<PaymentMailSyncResponse>();
				}

				return this.paymentMailSyncResponses;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.paymentMailSyncResponses = value;
			}
		}

		/// <summary>
		/// writes xml content into the xml text writer
		/// </summary>
		/// <param name="xmlTextWriter">text writer object</param>
		/// <param name="nameTag">name of the element to write</param>
		internal void WriteResponses(XmlTextWriter xmlTextWriter, string nameTag)
		{
			// Written unconditionally, so a set with no responses still serialises as an empty
			// element named by nameTag.
			xmlTextWriter.WriteStartElement(nameTag);

			// Uses the field to avoid allocating lists during output. Both null and empty lists
			// are skipped for this kind.
			if (this.payeeTransactionResponses != null && this.payeeTransactionResponses.Count > 0)
			{
				foreach (PayeeTransactionResponse tempPayeeTransactionResponse in this.payeeTransactionResponses)
				{
					// Each response writes its own element. The tag given here is the same one the
					// constructor matches, so a written set parses back into the same lists.
					tempPayeeTransactionResponse.WritePayeeTransactionResponse(xmlTextWriter, "PAYEETRNRS");
				}                
			}
			if (this.payeeSyncResponses != null && this.payeeSyncResponses.Count > 0)
			{
				foreach (PayeeSyncResponse tempPayeeSyncResponse in this.payeeSyncResponses)
				{
					tempPayeeSyncResponse.WritePayeeSync(xmlTextWriter, "PAYEESYNCRS");
				}                
			}
			// Output order is fixed by this sequence of blocks. For example, source children
			// PMTSYNCRS, PAYEETRNRS are read into two lists and written back with PAYEETRNRS
			// first.
			if (this.paymentTransactionResponses != null && this.paymentTransactionResponses.Count > 0)
			{
				foreach (PaymentTransactionResponse tempPaymentTransactionResponse in this.paymentTransactionResponses)
				{
					tempPaymentTransactionResponse.WriteTransactionResponseElement(xmlTextWriter, "PMTTRNRS");
				}                
			}
			if (this.recurringPaymentTransactionResponses != null && this.recurringPaymentTransactionResponses.Count > 0)
			{
				foreach (RecurringPaymentTransactionResponse tempRecurringPaymentTransactionResponse in this.recurringPaymentTransactionResponses)
				{
					tempRecurringPaymentTransactionResponse.WriteTransactionResponseElement(xmlTextWriter, "RECURRPMTTRNRS");
				}                
			}
			if (this.paymentInquiryTransactionResponses != null && this.paymentInquiryTransactionResponses.Count > 0)
			{
				foreach (PaymentInquiryTransactionResponse tempPaymentInquiryTransactionResponse in this.paymentInquiryTransactionResponses)
				{
					tempPaymentInquiryTransactionResponse.WritePaymentInquiryTransactionResponse(xmlTextWriter, "PMTINQTRNRS");
				}                
			}
			if (this.paymentMailTransactionResponses != null && this.paymentMailTransactionResponses.Count > 0)
			{
				foreach (PaymentMailTransactionResponse tempPaymentMailTransactionResponse in this.paymentMailTransactionResponses)
				{
					tempPaymentMailTransactionResponse.WritePaymentMailTransactionResponse(xmlTextWriter, "PMTMAILTRNRS");
				}                
			}
			// The three sync kinds follow all transaction kinds, matching the order in which the
			// fields are declared.
			if (this.paymentSyncResponses != null && this.paymentSyncResponses.Count > 0)
			{
				foreach (PaymentSyncResponse tempPaymentSyncResponse in this.paymentSyncResponses)
				{
					tempPaymentSyncResponse.WriteSyncResponseElement(xmlTextWriter, "PMTSYNCRS");
				}                
			}
			if (this.recurringPaymentSyncResponses != null && this.recurringPaymentSyncResponses.Count > 0)
			{
				foreach (RecurringPaymentSyncResponse tempRecurringPaymentSyncResponse in this.recurringPaymentSyncResponses)
				{
					tempRecurringPaymentSyncResponse.WriteSyncResponseElement(xmlTextWriter, "RECURRPMTSYNCRS");
				}                
			}
			if (this.paymentMailSyncResponses != null && this.paymentMailSyncResponses.Count > 0)
			{
				foreach (PaymentMailSyncResponse tempPaymentMailSyncResponse in this.paymentMailSyncResponses)
				{
					tempPaymentMailSyncResponse.WritePaymentMailSyncResponse(xmlTextWriter, "PMTMAILSYNCRS");
				}                
			}

			// Ends the wrapping element. An exception from any item writer above would leave it
			// unclosed on the writer.
			xmlTextWriter.WriteEndElement();
		}
	}
}
