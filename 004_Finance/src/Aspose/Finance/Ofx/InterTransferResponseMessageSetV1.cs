/*
 * Holds the four response lists of one message-set element: plain and recurring transaction
 * responses, and plain and recurring sync responses. The internal constructor walks the element's
 * direct children and routes each one, by local name, to the matching item constructor and list.
 * WriteResponses opens one wrapper element and writes every stored item under it. The same
 * StringTable2.fmp key is used for reading and writing each kind, so parsed children keep their
 * names when written back.
 */
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.InterTransfer;

namespace Aspose.Finance.Ofx
{
	public class InterTransferResponseMessageSetV1 : AbstractResponseMessageSet
	{
		/// <summary>
		/// Each backing list stays null until its getter or the parsing constructor touches it.
		/// WriteResponses checks these fields directly, so writing never allocates them.
		/// </summary>
		private List<InterTransactionResponse> interTransactionResponses;

		private List<RecurringInterTransactionResponse> recurringInterTransactionResponses;

		private List<InterSyncResponse> interSyncResponses;

		private List<RecurringInterSyncResponse> recurringInterSyncResponses;

		/// <summary>
		/// Creates the list on first read, so callers can Add without a null check. Setting null
		/// resets it, and the next get returns a new empty list.
		/// </summary>
		public List<InterTransactionResponse> InterTransactionResponses
		{
			get
			{
				if (interTransactionResponses == null)
				{
					interTransactionResponses = new List<InterTransactionResponse>();
				}
				return interTransactionResponses;
			}
			set
			{
				interTransactionResponses = value;
			}
		}

		public List<RecurringInterTransactionResponse> RecurringInterTransactionResponses
		{
			get
			{
				if (recurringInterTransactionResponses == null)
				{
					recurringInterTransactionResponses = new List<RecurringInterTransactionResponse>();
				}
				return recurringInterTransactionResponses;
			}
			set
			{
				recurringInterTransactionResponses = value;
			}
		}

		public List<InterSyncResponse> InterSyncResponses
		{
			get
			{
				if (interSyncResponses == null)
				{
					interSyncResponses = new List<InterSyncResponse>();
				}
				return interSyncResponses;
			}
			set
			{
				interSyncResponses = value;
			}
		}

		public List<RecurringInterSyncResponse> RecurringInterSyncResponses
		{
			get
			{
				if (recurringInterSyncResponses == null)
				{
					recurringInterSyncResponses = new List<RecurringInterSyncResponse>();
				}
				return recurringInterSyncResponses;
			}
			set
			{
				recurringInterSyncResponses = value;
			}
		}

		public InterTransferResponseMessageSetV1()
		{
		}

		internal InterTransferResponseMessageSetV1(XmlNode xmlNode)
		{
			// Unrecognized children are ignored. Repeated children of one kind are appended in
			// document order.
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585432)))
				{
					InterTransactionResponses.Add(new InterTransactionResponse(childNode));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585311)))
				{
					RecurringInterTransactionResponses.Add(new RecurringInterTransactionResponse(childNode));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585194)))
				{
					InterSyncResponses.Add(new InterSyncResponse(childNode));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585116)))
				{
					RecurringInterSyncResponses.Add(new RecurringInterSyncResponse(childNode));
				}
			}
		}

		/// <summary>
		/// Items are grouped by kind in a fixed order: transactions, recurring transactions, syncs,
		/// recurring syncs. For example, input with a sync response followed by a transaction
		/// response is written back with the transaction response first. An empty set yields an
		/// empty element named elementName.
		/// </summary>
		internal void WriteResponses(XmlTextWriter xmlTextWriter, string elementName)
		{
			xmlTextWriter.WriteStartElement(elementName);
			if (interTransactionResponses != null && interTransactionResponses.Count > 0)
			{
				foreach (InterTransactionResponse iTransactionResponse in interTransactionResponses)
				{
					iTransactionResponse.WriteTransactionResponse(xmlTextWriter, StringTable2.fmp(1901585432));
				}
			}
			if (recurringInterTransactionResponses != null && recurringInterTransactionResponses.Count > 0)
			{
				foreach (RecurringInterTransactionResponse iTransactionResponse2 in recurringInterTransactionResponses)
				{
					iTransactionResponse2.WriteRecurringTransactionResponse(xmlTextWriter, StringTable2.fmp(1901585311));
				}
			}
			if (interSyncResponses != null && interSyncResponses.Count > 0)
			{
				foreach (InterSyncResponse iSyncResponse in interSyncResponses)
				{
					iSyncResponse.WriteSyncResponse(xmlTextWriter, StringTable2.fmp(1901585194));
				}
			}
			if (recurringInterSyncResponses != null && recurringInterSyncResponses.Count > 0)
			{
				foreach (RecurringInterSyncResponse iSyncResponse2 in recurringInterSyncResponses)
				{
					iSyncResponse2.WriteRecurringSyncResponse(xmlTextWriter, StringTable2.fmp(1901585116));
				}
			}
			xmlTextWriter.WriteEndElement();
		}
	}
}
