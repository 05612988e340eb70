/*
 * Holds a dated range of amortization transactions and moves it between an XML node and objects.
 * The internal constructor keeps the start and end dates as raw text and builds one
 * AmortizationTransaction per matching child, in document order. WriteAmortizationTransactionList
 * writes the dates and then each transaction back under one wrapper element.
 */
using System;
using System.Collections.Generic;

namespace Aspose.Finance.Ofx.Loan
{
	public class AmortizationTransactionList
	{
		private String _startDate;

		private String _endDate;

		private List<AmortizationTransaction> _transactions;

		public AmortizationTransactionList()
		{
		}

		internal AmortizationTransactionList(System.Xml.XmlNode messageRootNode)
		{
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901590408)))
				{
					this._startDate = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901590454)))
				{
					this._endDate = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564831)))
				{
					// Goes through the lazy property, so the list exists once the first
					// transaction is seen; later matches append in document order.
					this.AmortizationTransactions.Add(new AmortizationTransaction(childNode));
				}
			}
		}

		public String StartDate
		{
			get
			{
				return this._startDate; 
			}

			set
			{
				 this._startDate = value; 
			}
		}
		
		public String EndDate
		{
			get
			{
				return this._endDate; 
			}

			set
			{
				 this._endDate = value; 
			}
		}
		
		/// <summary>
		/// Reading never returns null: a missing list is created empty on demand, and assigning
		/// null only resets it until the next read.
		/// </summary>
		public List<AmortizationTransaction> AmortizationTransactions
		{
			get
			{
				if (this._transactions == null)
				{
					this._transactions = new List<AmortizationTransaction>();
				}

				return this._transactions; 
			}

			set
			{
				 this._transactions = value; 
			}
		}

        internal void WriteAmortizationTransactionList(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			
			if (this._startDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901590408), this._startDate);
			}
			
			if (this._endDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901590454), this._endDate);
			}
			
			// Reads the field, not the property, so writing never creates a list. With no
			// transactions, the wrapper still holds the dates alone.
			if (this._transactions != null && this._transactions.Count > 0)
			{
				foreach (AmortizationTransaction transaction in this._transactions)
				{
					transaction.WriteAmortizationTransaction(writer, StringTable2.fmp(1901564831));
				}
			}
			
			writer.WriteEndElement();
		}
	}
}
