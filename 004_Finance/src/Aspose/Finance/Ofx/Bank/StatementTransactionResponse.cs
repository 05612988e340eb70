namespace Aspose.Finance.Ofx.Bank
{

	using BaseTransactionResponse = Aspose.Finance.Ofx.AbstractTransactionResponse;

	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Transaction wrapper for a bank statement response.
	/// </summary>
	public class StatementTransactionResponse : AbstractTransactionResponse
	{

		/// <summary>
		/// fieldOfxExtension.
		/// </summary>
		
		private OfxExtensionType ofxExtension;
		/// <summary>
		/// fieldStatementResponse.
		/// </summary>
		
		private StatementResponse statementResponse;
		/// <summary>
		/// Default StatementTransactionResponse constructor
		/// </summary>
		
		public StatementTransactionResponse()
		{
		}
		/// <summary>
		/// Creates a StatementTransactionResponse from an OFX node.
		/// </summary>
		
		internal StatementTransactionResponse(JLS node): base(node)
		{
			// Only OFXEXTENSION and STMTRS are taken, and a repeated tag replaces the earlier one.
			foreach (JLS child in node.ChildNodes)
			{
				//OfxExtensions
				if (child.LocalName.Equals("OFXEXTENSION"))
				{
					ofxExtension = new OfxExtensionType(child);
				}
				else if (child.LocalName.Equals("STMTRS"))
				{
					statementResponse = new StatementResponse(child);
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
		/// fieldStatementResponse.
		/// </summary>

		public StatementResponse StatementResponse
		{
			get
			{
				return statementResponse;
			}

			set
			{
				statementResponse = value;
			}
		}

		/// <summary>
		/// Writes the transaction response as an OFX element.
		/// </summary>
		
		internal void WriteStatementTransactionResponse(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			// Base-class children are written first.
			WriteXml(xmlWrite);

			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(xmlWrite, "OFXEXTENSION");
			}

			if (statementResponse != null)
			{
				statementResponse.WriteStatementResponse(xmlWrite, "STMTRS");
			}

			xmlWrite.WriteEndElement();
		}

	}
}
