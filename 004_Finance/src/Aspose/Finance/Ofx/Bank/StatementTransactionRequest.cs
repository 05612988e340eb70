namespace Aspose.Finance.Ofx.Bank
{

	using BaseTransactionRequest = Aspose.Finance.Ofx.AbstractTransactionRequest;

	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Transaction wrapper for a bank statement request.
	/// </summary>
	public class StatementTransactionRequest : AbstractTransactionRequest
	{

		/// <summary>
		/// fieldOfxExtension.
		/// </summary>
		
		private OfxExtensionType ofxExtension;
		/// <summary>
		/// fieldStatementRequest.
		/// </summary>
		
		private StatementRequest statementRequest;
		/// <summary>
		/// Default StatementTransactionRequest constructor
		/// </summary>
		
		public StatementTransactionRequest()
		{
		}
		/// <summary>
		/// Creates a StatementTransactionRequest from an OFX node.
		/// </summary>
		
		internal StatementTransactionRequest(JLS node): base(node)
		{
			// Unknown children are skipped, and the last STMTRQ or OFXEXTENSION wins.
			foreach (JLS child in node.ChildNodes)
			{
				//OfxExtensions
				if (child.LocalName.Equals("OFXEXTENSION"))
				{
					ofxExtension = new OfxExtensionType(child);
				}
				else if (child.LocalName.Equals("STMTRQ"))
				{
					statementRequest = new StatementRequest(child);
				}
			}
		}

		/// <summary>
		/// fieldOfxExtension.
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
		/// fieldStatementRequest.
		/// </summary>
		
		public StatementRequest StatementRequest
		{
			get
			{
				return statementRequest;
			}

			set
			{
				statementRequest = value;
			}
		}

		/// <summary>
		/// Writes the transaction request as an OFX element.
		/// </summary>

		internal void WriteStatementTransactionRequest(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			// Base-class children are written before the extension and STMTRQ.
			WriteXml(xmlWrite);
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(xmlWrite, "OFXEXTENSION");
			}
			if (statementRequest != null)
			{
				statementRequest.WriteStatementRequest(xmlWrite, "STMTRQ");
			}

			xmlWrite.WriteEndElement();
		}

	}
}
