using System;
using Aspose.Finance.Ofx;
using System.Xml;

namespace Aspose.Finance.Ofx.Loan
{
	/// <summary>
    /// This class represents one response to a loan statement request.
    /// </summary>

	public class LoanStatementResponse
	{	

		private CurrencyEnum	_Currency = CurrencyEnum.USD;

		private LoanAccount	_LoanAccountFrom;

		private LoanTransactionList _LoanTransactionList;
	
		private PrincipalBalanceType _PrincipalBalance;

		private AvailableBalance _AvailableBalance;

		private string _MarketingInformation;

		 
		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanStatementResponse() 
		{}

		
		/// <summary>
		/// Each child element is matched by name; unknown elements are ignored, and a repeated
		/// element replaces the earlier one.
		/// </summary>
		internal LoanStatementResponse(XmlNode aNode)
		{
			foreach(XmlNode node in aNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901578603)))
				{
					// Throws when the text is not a CurrencyEnum name, which aborts reading the
					// whole statement response.
					_Currency = (CurrencyEnum)System.Enum.Parse(typeof(CurrencyEnum), node.InnerText);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					_LoanAccountFrom = new LoanAccount(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564464)))
				{
					_LoanTransactionList = new LoanTransactionList(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564865)))
				{
					_PrincipalBalance = new PrincipalBalanceType(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901590220)))
				{
					_AvailableBalance = new AvailableBalance(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901578635)))
				{					
					_MarketingInformation = node.InnerText;
				}												
			}
		}
		

		/// <summary>
        /// Gets and sets the currency associated with the balance amount.
        /// It is independent of the txn currency specified in any type of the aggregate. 
        /// </summary>
		public CurrencyEnum Currency
		{
			get { return _Currency; }
			set { _Currency = value; }
		}

		/// <summary>
        /// Gets and sets your loan account.
        /// </summary>
		public LoanAccount LoanAccountFrom
		{
			get { return _LoanAccountFrom; }
			set { _LoanAccountFrom = value; }
		}

		/// <summary>
        /// Gets and sets the loan transaction list.
        /// </summary>
		public LoanTransactionList LoanTransactionList
		{
			get { return _LoanTransactionList; }
			set { _LoanTransactionList = value; }
		}	

		/// <summary>
        /// Gets and sets remaining principal balance in your account.
        /// </summary>
		public PrincipalBalanceType PrincipalBalance
		{
			get { return _PrincipalBalance; }
			set { _PrincipalBalance = value; }
		}

		/// <summary>
        /// Gets and sets balance available in your account.
        /// </summary>
		public AvailableBalance AvailableBalance
		{
			get { return _AvailableBalance; }
			set { _AvailableBalance = value; }
		}

		/// <summary>
        /// Gets and sets the marketing information for this account.
        /// </summary>
		public string MarketingInformation
		{
			get { return _MarketingInformation; }
			set { _MarketingInformation = value; }
		}



		/// <summary>
		/// Currency is always written first, defaulting to USD; the optional parts follow in a
		/// fixed order and are skipped when null.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			writer.WriteElementString(StringTable2.fmp(1901578603), System.Enum.GetName(typeof(CurrencyEnum), _Currency));
			if(_LoanAccountFrom!=null)
			{
				_LoanAccountFrom.WriteXml(writer, StringTable2.fmp(1901578534));
			}
			if(_LoanTransactionList!=null)
			{				
				_LoanTransactionList.WriteXml(writer, StringTable2.fmp(1901564464));
			}
			if(_PrincipalBalance!=null)
			{				
				_PrincipalBalance.WriteBalance(writer, StringTable2.fmp(1901564865));
			}
			if(_AvailableBalance!=null)
			{				
				_AvailableBalance.WriteAvailableBalance(writer, StringTable2.fmp(1901590220));
			}
			if(_MarketingInformation!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901578635), _MarketingInformation);
			}																				
			writer.WriteEndElement();
		} 
		
	}
}
