/*
 * Reads and writes the OFX element that carries a synchronization request for recurring intrabank
 * transfers: one source account, an optional extension and any number of INTRATRNRQ transaction
 * wrappers. The node constructor lets the base class read its part of the node first, then walks
 * the direct children, leaving nested content to each child type's own node constructor. Writing
 * mirrors reading inside one element named by the caller: base-class content through WriteXml,
 * then the account, the extension and the transactions, always in that order whatever order the
 * input had.
 */
namespace Aspose.Finance.Ofx.Bank
{
	using AbstractSyncRequest = Aspose.Finance.Ofx.AbstractSyncRequest;

	using Aspose.Finance.Ofx.Bank;
	using Collection = System.Collections.Generic;
	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Synchronization request for recurring intrabank transfers.
	/// </summary>
	public class RecurringIntraSyncRequest : Aspose.Finance.Ofx.AbstractSyncRequest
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
		/// fieldRecurringIntraTransactionRequests.
		/// </summary>

		private Collection.List<RecurringIntraTransactionRequest> recurringIntraTransactionRequests;
		/// <summary>
		/// Default RecurringIntraSyncRequest constructor
		/// </summary>
		
		public RecurringIntraSyncRequest()
		{
		}
		/// <summary>
		/// Creates a RecurringIntraSyncRequest from an OFX node.
		/// </summary>
		
		internal RecurringIntraSyncRequest(JLS node): base(node)
		{
			// Only direct children are examined and unknown names are skipped. Each account branch
			// overwrites accountFrom, so if several account elements appear the last one wins.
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
					// INVACCTFROM is read into a LoanAccount, and the writer maps LoanAccount back
					// to INVACCTFROM, so the pairing round-trips.
					accountFrom = new LoanAccount(child);
				}
				else if (child.LocalName.Equals("OFXEXTENSION"))
				{
					ofxExtension = new OfxExtensionType(child);
				}
				else if (child.LocalName.Equals("INTRATRNRQ"))
				{
					// Adds through the property so the list is created on the first INTRATRNRQ;
					// repeated elements append in document order.
					RecurringIntraTransactionRequests.Add(new RecurringIntraTransactionRequest(child));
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
		/// Recurring transfer transaction requests.
		/// </summary>

		public Collection.List<RecurringIntraTransactionRequest> RecurringIntraTransactionRequests
		{
			get
			{
				// Lazy creation means the getter never returns null, even after the setter was
				// given null.
				if (recurringIntraTransactionRequests == null)
				{
					recurringIntraTransactionRequests = new Collection.List<RecurringIntraTransactionRequest>();
				}

				return recurringIntraTransactionRequests;
			}

			set
			{
				recurringIntraTransactionRequests = value;
			}
		}


		/// <summary>
		/// Writes the request as an OFX element.
		/// </summary>
		
		internal void WriteRecurringIntraSyncRequest(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			WriteXml(xmlWrite);
			// The account is written only as one of the three known subtypes; any other
			// AbstractAccount subtype produces no element here.
			if (accountFrom != null)
			{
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

			// Reads the field rather than the property, so a list that was never touched, or was
			// set to null or emptied, writes nothing and no list is created as a side effect.
			if (recurringIntraTransactionRequests != null && recurringIntraTransactionRequests.Count > 0)
			{
				foreach (RecurringIntraTransactionRequest item in recurringIntraTransactionRequests)
				{
					item.WriteRecurringIntraTransactionRequest(xmlWrite, "INTRATRNRQ");
				}
			}

			xmlWrite.WriteEndElement();
		}

	}
}
