using System;
using Aspose.Finance.Ofx;
using System.Xml;

namespace Aspose.Finance.Ofx.Loan
{
	/// <summary>
    /// This class represents one request for ending a loan statement.
    /// </summary>

	public class LoanStatementEndRequest
	{

		private LoanAccount	_LoanAccountFrom;

		private string	_StartDate;

		private string	_EndDate;


		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanStatementEndRequest() 
		{}

		
		/// <summary>
		/// Reads only the direct children of the node; an element that appears more than once
		/// overwrites the earlier value, so the last one wins.
		/// </summary>
		internal LoanStatementEndRequest(XmlNode aNode)
		{
			foreach(XmlNode node in aNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					_LoanAccountFrom = new LoanAccount(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901590408)))
					_StartDate = node.InnerText;
				if(node.LocalName.Equals(StringTable2.fmp(1901590454)))
					_EndDate = node.InnerText;
			}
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
        /// Gets and sets your requested start date.
        /// </summary>
		public string StartDate
		{
			get { return _StartDate; }
			set { _StartDate = value; }
		}

		/// <summary>
        /// Gets and sets your requested end date.
        /// </summary>
		public string EndDate
		{
			get { return _EndDate; }
			set { _EndDate = value; }
		}


		/// <summary>
		/// Writes the account, start date and end date in that fixed order, and leaves out any of
		/// them that is null.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if(_LoanAccountFrom!=null)
			{
				_LoanAccountFrom.WriteXml(writer, StringTable2.fmp(1901578534));
			}
			if(_StartDate!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901590408), _StartDate);
			}
			if(_EndDate!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901590454), _EndDate);
			}				
			writer.WriteEndElement();
		}
		
	}
}
