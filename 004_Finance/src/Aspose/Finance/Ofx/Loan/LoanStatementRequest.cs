using System;
using Aspose.Finance.Ofx;
using System.Xml;

namespace Aspose.Finance.Ofx.Loan
{
	/// <summary>
    /// This class represents one request for a loan statement.
    /// </summary>

	public class LoanStatementRequest
	{

		private LoanAccount	_LoanAccountFrom;
	
		private IncTransaction _IncTransaction;

		private bool _IncludeTransactionImage;

		/// <summary>
		/// Tracks whether the image flag was given, because a plain bool cannot tell false apart
		/// from never set.
		/// </summary>
		private bool _IncludeTransactionImageSpecified = false;


		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanStatementRequest() 
		{}

		
		internal LoanStatementRequest(XmlNode aNode)
		{
			foreach(XmlNode node in aNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					_LoanAccountFrom = new LoanAccount(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901590371)))
				{
					_IncTransaction = new IncTransaction(node);
				}
				// Only an element that is present marks the flag as specified, so a read and write
				// round trip keeps it absent when it was absent.
				if(node.LocalName.Equals(StringTable2.fmp(1901590276)))
				{					
					_IncludeTransactionImage = InvariantFormatter.ParseBoolean(node.InnerText);
					_IncludeTransactionImageSpecified = true;
				}								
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
        /// Gets and sets the details for whether including transactions in your statement.
        /// </summary>
		public IncTransaction IncTransaction
		{
			get { return _IncTransaction; }
			set { _IncTransaction = value; }
		}	

		/// <summary>
        /// Gets and sets whether including the images of your transaction.
        /// </summary>
		public bool IncludeTransactionImage
		{
			get { return _IncludeTransactionImage; }
			// Any assignment, including false, makes the flag count as specified, so it will be
			// written from then on.
			set 
			{ 
				_IncludeTransactionImage = value; 
				_IncludeTransactionImageSpecified = true;
			}
		}


		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if(_LoanAccountFrom!=null)
			{
				_LoanAccountFrom.WriteXml(writer, StringTable2.fmp(1901578534));
			}
			if(_IncTransaction != null)
			{
				_IncTransaction.WriteElement(writer, StringTable2.fmp(1901590371));
			}
			// The image flag is written only when it was set or read, never from its default value
			// alone.
			if(_IncludeTransactionImageSpecified)
			{				
				writer.WriteElementString(StringTable2.fmp(1901590276), InvariantFormatter.ToInvariantString(_IncludeTransactionImage));
			}
			writer.WriteEndElement();
		} 
		
	}
}
