/*
 * Holds the four request lists of one message-set element: plain and recurring transaction
 * requests, and plain and recurring sync requests. The internal constructor walks the element's
 * direct children and sends each one, by local name, to the matching item constructor and list.
 * WriteRequests does the reverse: it opens one wrapper element and writes every item of each list
 * in a fixed order. Reading and writing use the same StringTable2.fmp key for each kind, so a
 * parsed set is written back with the same child names, grouped by kind rather than kept in input
 * order.
 */
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.InterTransfer;

namespace Aspose.Finance.Ofx
{
	public class InterTransferRequestMessageSetV1 : AbstractRequestMessageSet
	{
		/// <summary>
		/// Each backing list stays null until its getter or the parsing constructor touches it.
		/// WriteRequests reads these fields directly, so writing never allocates them.
		/// </summary>
		private List<InterTransactionRequest> interTransactionRequests;

		private List<RecurringInterTransactionRequest> recurringInterTransactionRequests;

		private List<InterSyncRequest> interSyncRequests;

		private List<RecurringInterSyncRequest> recurringInterSyncRequests;

		/// <summary>
		/// Creates the list on first read, so callers can Add without a null check. Assigning null
		/// resets it, and the next get returns a fresh empty list.
		/// </summary>
		public List<InterTransactionRequest> InterTransactionRequests
		{
			get
			{
				if (interTransactionRequests == null)
				{
					interTransactionRequests = new List<InterTransactionRequest>();
				}
				return interTransactionRequests;
			}
			set
			{
				interTransactionRequests = value;
			}
		}

		public List<RecurringInterTransactionRequest> RecurringInterTransactionRequests
		{
			get
			{
				if (recurringInterTransactionRequests == null)
				{
					recurringInterTransactionRequests = new List<RecurringInterTransactionRequest>();
				}
				return recurringInterTransactionRequests;
			}
			set
			{
				recurringInterTransactionRequests = value;
			}
		}

		public List<InterSyncRequest> InterSyncRequests
		{
			get
			{
				if (interSyncRequests == null)
				{
					interSyncRequests = new List<InterSyncRequest>();
				}
				return interSyncRequests;
			}
			set
			{
				interSyncRequests = value;
			}
		}

		public List<RecurringInterSyncRequest> RecurringInterSyncRequests
		{
			get
			{
				if (recurringInterSyncRequests == null)
				{
					recurringInterSyncRequests = new List<RecurringInterSyncRequest>();
				}
				return recurringInterSyncRequests;
			}
			set
			{
				recurringInterSyncRequests = value;
			}
		}

		public InterTransferRequestMessageSetV1()
		{
		}

		internal InterTransferRequestMessageSetV1(XmlNode xmlNode)
		{
			// Children with any other local name are skipped without error. Repeated children of
			// one kind are appended in document order.
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585513)))
				{
					InterTransactionRequests.Add(new InterTransactionRequest(childNode));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585387)))
				{
					RecurringInterTransactionRequests.Add(new RecurringInterTransactionRequest(childNode));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585157)))
				{
					InterSyncRequests.Add(new InterSyncRequest(childNode));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585207)))
				{
					RecurringInterSyncRequests.Add(new RecurringInterSyncRequest(childNode));
				}
			}
		}

		/// <summary>
		/// An empty or untouched set still produces an empty wrapper element named elementName.
		/// Output order is fixed: transactions, recurring transactions, syncs, recurring syncs.
		/// </summary>
		internal void WriteRequests(XmlTextWriter xmlTextWriter, string elementName)
		{
			xmlTextWriter.WriteStartElement(elementName);
			if (interTransactionRequests != null && interTransactionRequests.Count > 0)
			{
				foreach (InterTransactionRequest iTransactionRequest in interTransactionRequests)
				{
					iTransactionRequest.WriteTransactionRequest(xmlTextWriter, StringTable2.fmp(1901585513));
				}
			}
			if (recurringInterTransactionRequests != null && recurringInterTransactionRequests.Count > 0)
			{
				foreach (RecurringInterTransactionRequest iTransactionRequest2 in recurringInterTransactionRequests)
				{
					iTransactionRequest2.WriteRecurringTransactionRequest(xmlTextWriter, StringTable2.fmp(1901585387));
				}
			}
			if (interSyncRequests != null && interSyncRequests.Count > 0)
			{
				foreach (InterSyncRequest iSyncRequest in interSyncRequests)
				{
					iSyncRequest.WriteSyncRequest(xmlTextWriter, StringTable2.fmp(1901585157));
				}
			}
			if (recurringInterSyncRequests != null && recurringInterSyncRequests.Count > 0)
			{
				foreach (RecurringInterSyncRequest iSyncRequest2 in recurringInterSyncRequests)
				{
					iSyncRequest2.WriteRecurringSyncRequest(xmlTextWriter, StringTable2.fmp(1901585207));
				}
			}
			xmlTextWriter.WriteEndElement();
		}
	}
}
