namespace Aspose.Finance.Ofx.Bank
{

	using BaseTransactionRequest = Aspose.Finance.Ofx.AbstractTransactionRequest;

	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Transaction wrapper for a closing statement request.
	/// </summary>
	public class StatementEndTransactionRequest : AbstractTransactionRequest
	{

		/// <summary>
		/// fieldOfxExtension.
		/// </summary>
		private OfxExtensionType ofxExtension;
		/// <summary>
		/// fieldStatementEndRequest.
		/// </summary>
		
		private StatementEndRequest statementEndRequest;
		/// <summary>
		/// Default StatementEndTransactionRequest constructor
		/// </summary>
		
		public StatementEndTransactionRequest()
		{
		}
		/// <summary>
		/// Creates a StatementEndTransactionRequest from an OFX node.
		/// </summary>
		
		internal StatementEndTransactionRequest(JLS node): base(node)
		{
			// Unknown children are skipped, and a repeated tag replaces the earlier value.
			foreach (JLS child in node.ChildNodes)
			{
				//OfxExtensions
				if (child.LocalName.Equals("OFXEXTENSION"))
				{
					ofxExtension = new OfxExtensionType(child);
				}
				else if (child.LocalName.Equals("STMTENDRQ"))
				{
					statementEndRequest = new StatementEndRequest(child);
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
		/// fieldStatementEndRequest.
		/// </summary>
		
		public StatementEndRequest StatementEndRequest
		{
			get
			{
				return statementEndRequest;
			}

			set
			{
				statementEndRequest = value;
			}
		}




		/// <summary>
		/// Writes the transaction request as an OFX element.
		/// </summary>

		internal void WriteStatementEndTransactionRequest(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			// Base-class children come first, then OFXEXTENSION, then STMTENDRQ.
			WriteXml(xmlWrite);
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(xmlWrite, "OFXEXTENSION");
			}
			if (statementEndRequest != null)
			{
				statementEndRequest.WriteStatementEndRequest(xmlWrite, "STMTENDRQ");
			}


			xmlWrite.WriteEndElement();
		}

	}

}
