/*
 * Moves an amortization reply, made of a currency, a source loan account, an amortization
 * transaction list and a marketing text, between an XML node and objects. The internal constructor
 * reads the node's children in any order and passes the nested ones to the LoanAccount and
 * AmortizationTransactionList node constructors. WriteAmortizationResponse writes the parts back
 * in a fixed order under a caller-chosen element name, using the same StringTable2.fmp keys the
 * constructor matched on.
 */
using System;

namespace Aspose.Finance.Ofx.Loan
{
	public class AmortizationResponse
	{
		private LoanAccount _loanAccountFrom;

		/// <summary>
		/// Defaults to USD, so a new object, or one read from a node without a currency element,
		/// still reports and writes USD.
		/// </summary>
		private CurrencyEnum _currency = CurrencyEnum.USD;

		private AmortizationTransactionList _amortizationList;

		private String _marketingInformation;

		public AmortizationResponse()
		{
		}

		internal AmortizationResponse(System.Xml.XmlNode messageRootNode)
		{
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				// Children with unmatched names are skipped, and a repeated name overwrites the
				// earlier value. Enum.Parse throws if the text is not a CurrencyEnum member name.
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578603)))
				{
					this._currency = (CurrencyEnum)CurrencyEnum.Parse(typeof (CurrencyEnum), childNode.InnerText);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					this._loanAccountFrom = new LoanAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564938)))
				{
					this._amortizationList = new AmortizationTransactionList(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578635)))
				{
					this._marketingInformation = childNode.InnerText;
				}
			}
		}

		public CurrencyEnum Currency
		{
			get
			{
				return this._currency; 
			}

			set
			{
				 this._currency = value; 
			}
		}
		
		public LoanAccount LoanAccountFrom
		{
			get
			{
				return this._loanAccountFrom; 
			}

			set
			{
				 this._loanAccountFrom = value; 
			}
		}
		
		public AmortizationTransactionList AmortizationTransactionList
		{
			get
			{
				return this._amortizationList; 
			}

			set
			{
				 this._amortizationList = value; 
			}
		}
		
		public String MarketingInformation
		{
			get
			{
				return this._marketingInformation; 
			}

			set
			{
				 this._marketingInformation = value; 
			}
		}

        internal void WriteAmortizationResponse(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			
			// Written first and with no null check. The other parts follow only when non-null, so
			// a node that lacked them round-trips without empty elements.
			writer.WriteElementString(StringTable2.fmp(1901578603), CurrencyEnum.GetName(typeof(CurrencyEnum), this._currency));
			
			if (this._loanAccountFrom != null)
			{
				this._loanAccountFrom.WriteXml(writer, StringTable2.fmp(1901578534));
			}
			
			if (this._amortizationList != null)
			{
				this._amortizationList.WriteAmortizationTransactionList(writer, StringTable2.fmp(1901564938));
			}
			
			if (this._marketingInformation != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901578635), this._marketingInformation);
			}
			
			writer.WriteEndElement();
		}
	}
}
