/*
 * Parses and writes the OFX element for a synchronization response on recurring intrabank
 * transfers, mirroring the request type with INTRATRNRS wrappers in place of INTRATRNRQ.
 * Construction runs the base-class reading on the same node before this class scans the direct
 * children for the account, extension and transaction responses. The writer opens an element with
 * the caller's name, lets the base class add its content through WriteXml, and then emits the
 * account, extension and each transaction response in that fixed order, closing the element at the
 * end.
 */
namespace Aspose.Finance.Ofx.Bank
{
	using AbstractSyncResponse = Aspose.Finance.Ofx.AbstractSyncResponse;

	using Collection = System.Collections.Generic;
	using JLS = System.Xml.XmlNode;
	using System;
	
/// <summary>
	/// Synchronization response for recurring intrabank transfers.
	/// </summary>
	public class RecurringIntraSyncResponse : AbstractSyncResponse
	{
		/// <summary>
		///fieldAccountFrom.
		/// </summary>

		private AbstractAccount accountFrom;
		/// <summary>
		///fieldOfxExtension.
		/// </summary>
		
		private OfxExtensionType ofxExtension;
		/// <summary>
		/// fieldRecurringIntraTransactionResponses.
		/// </summary>

		private Collection.List<RecurringIntraTransactionResponse> recurringIntraTransactionResponses;
		/// <summary>
		/// Default RecurringIntraSyncResponse constructor
		/// </summary>
		
		public RecurringIntraSyncResponse()
		{
		}

		/// <summary>
		/// Creates a RecurringIntraSyncResponse from an OFX node.
		/// </summary>

		internal RecurringIntraSyncResponse(JLS node): base(node)
		{
			// Children are matched by local name only; a repeated account or extension element
			// replaces the earlier one, while every INTRATRNRS is kept.
			foreach (JLS child in node.ChildNodes)
			{
				if (child.LocalName.Equals("BANKACCTFROM"))
				{
					accountFrom = new BankAccount(child);
				}
				else if (child.LocalName.Equals("CCACCTFROM"))
				{
					accountFrom = new CreditCardAccount(child);
				}
				else if (child.LocalName.Equals("INVACCTFROM"))
				{
					// An INVACCTFROM child becomes a LoanAccount, the same type the writer turns
					// back into INVACCTFROM.
					accountFrom = new LoanAccount(child);
				}
				else if (child.LocalName.Equals("OFXEXTENSION"))
				{
					ofxExtension = new OfxExtensionType(child);
				}
				else if (child.LocalName.Equals("INTRATRNRS"))
				{
					// The property getter supplies the list on first use, so no list exists unless
					// a transaction response was found or the property was read.
					RecurringIntraTransactionResponses.Add(new RecurringIntraTransactionResponse(child));
				}
			}
		}

		/// <summary>
		/// Account the transfers are made from.
		/// </summary>

		public AbstractAccount AccountFrom
		{
			get
			{
				return accountFrom;
			}

			set
			{
				accountFrom = value;
			}
		}
		/// <summary>
		/// OFX extension.
		/// </summary>
		
		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}

			set
			{
				ofxExtension = value;
			}
		}
		/// <summary>
		/// Recurring transfer transaction responses.
		/// </summary>

		public Collection.List<RecurringIntraTransactionResponse> RecurringIntraTransactionResponses
		{
			get
			{
				// Because of this check, callers can add to the list without creating it first; a
				// null assigned through the setter is replaced on the next read.
				if (recurringIntraTransactionResponses == null)
				{
					recurringIntraTransactionResponses = new Collection.List<RecurringIntraTransactionResponse>();
				}

				return recurringIntraTransactionResponses;
			}

			set
			{
				recurringIntraTransactionResponses = value;
			}
		}


		/// <summary>
		/// Writes the response as an OFX element.
		/// </summary>
		
		internal void WriteRecurringIntraSyncResponse(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			WriteXml(xmlWrite);
			if (accountFrom != null)
			{
				// Runtime type decides the element name; an account that is none of these three
				// types is left out without an error.
				if (accountFrom is BankAccount)
				{
					((BankAccount) accountFrom).WriteXmlElement(xmlWrite, "BANKACCTFROM");
				}
				else if (accountFrom is CreditCardAccount)
				{
					((CreditCardAccount) accountFrom).WriteXml(xmlWrite, "CCACCTFROM");
				}
				else if (accountFrom is LoanAccount)
				{
					((LoanAccount) accountFrom).WriteXml(xmlWrite, "INVACCTFROM");
				}

			}
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(xmlWrite, "OFXEXTENSION");
			}

			// An empty list is treated like a missing one: no INTRATRNRS elements are written.
			if (recurringIntraTransactionResponses != null && recurringIntraTransactionResponses.Count > 0)
			{
				foreach (RecurringIntraTransactionResponse item in recurringIntraTransactionResponses)
				{
					item.WriteRecurringIntraTransactionResponse(xmlWrite, "INTRATRNRS");
				}
			}

			xmlWrite.WriteEndElement();
		}

	}
}
