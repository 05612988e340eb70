using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Loan
{
	/// <summary>
    /// This class represents one transaction for ending a loan statement.
    /// </summary>

	public class LoanStatementEndTransactionRequest :AbstractTransactionRequest
	{

		private OfxExtensionType _OfxExtension;

		private LoanStatementEndRequest _LoanStatementEndRequest;
		 
		 
		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanStatementEndTransactionRequest() 
		{}

		
		/// <summary>
		/// The base constructor reads the shared transaction fields from the same node before this
		/// loop picks out the extension and the inner request.
		/// </summary>
		internal LoanStatementEndTransactionRequest(XmlNode aNode):base(aNode)
		{
			foreach(XmlNode node in aNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					_OfxExtension = new OfxExtensionType(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564520)))
				{
					_LoanStatementEndRequest = new LoanStatementEndRequest(node);
				}				
			}
		}
		

		/// <summary>
        /// Gets and sets the common ofx extension.
        /// </summary>
		public OfxExtensionType OfxExtension
		{
			get { return _OfxExtension; }
			set { _OfxExtension = value; }
		}

		/// <summary>
        /// Gets and sets the loan statement end request.
        /// </summary>
		public LoanStatementEndRequest LoanStatementEndRequest
		{
			get { return _LoanStatementEndRequest; }
			set { _LoanStatementEndRequest = value; }
		}


		/// <summary>
		/// Calls the base WriteXml overload inside the open element, so the shared transaction
		/// fields come before the extension and the request body.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			WriteXml(writer);
			if(_OfxExtension != null)
			{
				_OfxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			if(_LoanStatementEndRequest!=null)
			{
				_LoanStatementEndRequest.WriteXml(writer, StringTable2.fmp(1901564520));
			}
			writer.WriteEndElement();	
		}		
	}


	/// <summary>
    /// This class represents one transaction for ending a loan statement.
    /// </summary>

	public class LoanStatementEndTransactionResponse :AbstractTransactionResponse
	{

		private OfxExtensionType _OfxExtension;

		private LoanStatementEndResponse _LoanStatementEndResponse;

		
		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanStatementEndTransactionResponse() 
		{}

		
		/// <summary>
		/// The base constructor reads the shared response fields first; this loop only picks out
		/// the extension and the end response.
		/// </summary>
		internal LoanStatementEndTransactionResponse(XmlNode aNode):base(aNode)
		{
			foreach(XmlNode node in aNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					_OfxExtension = new OfxExtensionType(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564444)))
				{
					_LoanStatementEndResponse = new LoanStatementEndResponse(node);
				}				
			}
		}
		

		/// <summary>
        /// Gets and sets the common ofx extension.
        /// </summary>
		public OfxExtensionType OfxExtension
		{
			get { return _OfxExtension; }
			set { _OfxExtension = value; }
		}

		/// <summary>
        /// Gets and sets the loan statement end response.
        /// </summary>
		public LoanStatementEndResponse LoanStatementEndResponse
		{
			get { return _LoanStatementEndResponse; }
			set { _LoanStatementEndResponse = value; }
		}


		/// <summary>
		/// The base fields are written first, then the optional extension, then the end response,
		/// each only when present.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			WriteXml(writer);
			if(_OfxExtension != null)
			{
				_OfxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			if(_LoanStatementEndResponse != null)
			{
				_LoanStatementEndResponse.WriteXml(writer, StringTable2.fmp(1901564444));
			}					
			writer.WriteEndElement();
		}		
	}	
}
