using System;
using System.Xml;
using System.Collections.Generic;

namespace Aspose.Finance.Ofx.Loan
{
	/// <summary>
    /// This class represents one loan transaction list.
    /// </summary>

	public class LoanTransactionList
	{

		private string _StartDate;
	
		private string _EndDate;

		private List<LoanStatementTransaction> _LoanStatementTransactions;		

				 
		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanTransactionList() 
		{}

		
		/// <summary>
		/// Start and end dates are kept as raw text with no date parsing; each matching transaction
		/// element is appended in order.
		/// </summary>
		internal LoanTransactionList(XmlNode aNode)
		{
			foreach(XmlNode node in aNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901590408)))
				{
					_StartDate = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901590454)))
				{					
					_EndDate = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564350)))
				{
					LoanStatementTransactions.Add(new LoanStatementTransaction(node));
				}												
			}
		}
		

		/// <summary>
        /// Gets and sets the start date of the transaction list.
        /// </summary>
		public string StartDate
		{
			get { return _StartDate; }
			set { _StartDate = value; }
		}

		/// <summary>
        /// Gets and sets the end date of the transaction list.
        /// </summary>
		public string EndDate
		{
			get { return _EndDate; }
			set { _EndDate = value; }
		}

		/// <summary>
        /// Gets and sets a collection of loan transaction details.
        /// </summary>
		public List<LoanStatementTransaction> LoanStatementTransactions
		{
			get
			{
				if(_LoanStatementTransactions==null)
				{
					_LoanStatementTransactions = new List<LoanStatementTransaction>();
				}
				return _LoanStatementTransactions; 	
			}
			set { _LoanStatementTransactions = value; }
		}
												

		/// <summary>
		/// The dates come before the transactions; an empty list writes no transaction elements.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if(_StartDate!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901590408), _StartDate);
			}
			if(_EndDate!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901590454), _EndDate);
			}
			if (_LoanStatementTransactions != null && _LoanStatementTransactions.Count > 0)
			{
				foreach(LoanStatementTransaction item in _LoanStatementTransactions)
				{
					item.WriteXml(writer, StringTable2.fmp(1901564350));	
				}
			}														
			writer.WriteEndElement();
		} 		
	}
}
