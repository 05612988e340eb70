using System;
using Aspose.Finance.Ofx;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Loan
{
	/// <summary>
    /// This class represents one response to end a loan statement.
    /// </summary>

	public class LoanStatementEndResponse
	{	

		private CurrencyEnum	_Currency = CurrencyEnum.USD;

		private LoanAccount	_LoanAccountFrom;

		private List<LoanClosing> _LoanClosings;

		 
		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanStatementEndResponse() 
		{}

		
		/// <summary>
		/// An unknown currency text makes Enum.Parse throw, so one bad value stops the whole
		/// response from being read.
		/// </summary>
		internal LoanStatementEndResponse(XmlNode aNode)
		{
			foreach(XmlNode node in aNode.ChildNodes)
			{				
				if(node.LocalName.Equals(StringTable2.fmp(1901578603)))
				{
					_Currency = (CurrencyEnum)System.Enum.Parse(typeof(CurrencyEnum), node.InnerText);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					_LoanAccountFrom = new LoanAccount(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564534)))
				{					
					// Goes through the property so the list is created on first use; every
					// matching child is appended in document order.
					LoanClosings.Add(new LoanClosing(node));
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
        /// Gets and sets the collection for LoanClosing.
        /// </summary>
		public List<LoanClosing> LoanClosings
		{
			get
			{
				if(_LoanClosings==null)
				{
					_LoanClosings = new List<LoanClosing>();
				}
				return _LoanClosings; 	
			}
			set { _LoanClosings = value; }
		}


		/// <summary>
		/// Currency is always written, even when it was never set, so USD appears by default.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			writer.WriteElementString(StringTable2.fmp(1901578603), System.Enum.GetName(typeof(CurrencyEnum), _Currency));
			if(_LoanAccountFrom!=null)
			{
				_LoanAccountFrom.WriteXml(writer, StringTable2.fmp(1901578534));
			}
			// An empty or null list writes no closing elements at all, so reading the output back
			// gives an empty list.
			if(_LoanClosings != null && _LoanClosings.Count > 0)
			{
				foreach(LoanClosing item in _LoanClosings)
				{
					item.WriteLoanClosing(writer, StringTable2.fmp(1901564534));	
				}
			}						
			writer.WriteEndElement();
		} 
		
	}
}
