using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Loan
{
	/// <summary>
    /// This class represents one loan statement transaction.
    /// </summary>

	public class LoanStatementTransactionRequest :AbstractTransactionRequest
	{

		private OfxExtensionType _OfxExtension;

		private LoanStatementRequest _LoanStatementRequest;
		 
		 
		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanStatementTransactionRequest() 
		{}

		
		/// <summary>
		/// The base constructor reads the shared request fields before this loop finds the
		/// extension and the statement request.
		/// </summary>
		internal LoanStatementTransactionRequest(XmlNode aNode):base(aNode)
		{
			foreach(XmlNode node in aNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579079))) 
				{
					_OfxExtension = new OfxExtensionType(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564316))) 
				{
					_LoanStatementRequest = new LoanStatementRequest(node);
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
        /// Gets and sets the loan statement request.
        /// </summary>
		public LoanStatementRequest LoanStatementRequest
		{
			get { return _LoanStatementRequest; }
			set { _LoanStatementRequest = value; }
		}


		/// <summary>
		/// Writes the base fields, then the optional extension, then the statement request, all
		/// inside the named element.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			WriteXml(writer);
			if(_OfxExtension != null)
			{
				_OfxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			if(_LoanStatementRequest!=null)
			{
				_LoanStatementRequest.WriteXml(writer, StringTable2.fmp(1901564316));
			}
			writer.WriteEndElement();	
		}		
	}


	/// <summary>
    /// This class represents one loan statement transaction.
    /// </summary>

	public class LoanStatementTransactionResponse :AbstractTransactionResponse
	{

		private OfxExtensionType _OfxExtension;

		private LoanStatementResponse _LoanStatementResponse;

		
		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanStatementTransactionResponse() 
		{}

		
		/// <summary>
		/// The base constructor reads the shared response fields; this loop only takes the
		/// extension and the statement response.
		/// </summary>
		internal LoanStatementTransactionResponse(XmlNode aNode):base(aNode)
		{
			foreach(XmlNode node in aNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579079))) 
				{
					_OfxExtension = new OfxExtensionType(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564303))) 
				{
					_LoanStatementResponse = new LoanStatementResponse(node);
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
        /// Gets and sets the loan statement response.
        /// </summary>
		public LoanStatementResponse LoanStatementResponse
		{
			get { return _LoanStatementResponse; }
			set { _LoanStatementResponse = value; }
		}


		/// <summary>
		/// The base fields come first, then the extension and the statement response when each is
		/// present.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			WriteXml(writer);
			if(_OfxExtension != null)
			{
				_OfxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			if(_LoanStatementResponse != null)
			{
				_LoanStatementResponse.WriteXml(writer, StringTable2.fmp(1901564303));
			}											
			writer.WriteEndElement();
		}		
	}	
}
