namespace Aspose.Finance.Ofx.Bank
{

	using BaseTransactionResponse = Aspose.Finance.Ofx.AbstractTransactionResponse;

	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Transaction wrapper for a closing statement response.
	/// </summary>
	public class StatementEndTransactionResponse : AbstractTransactionResponse
	{

		/// <summary>
		/// fieldOfxExtension.
		/// </summary>
		
		private OfxExtensionType ofxExtension;
		/// <summary>
		/// fieldStatementEndResponse.
		/// </summary>
		
		private StatementEndResponse statementEndResponse;
		/// <summary>
		/// Default StatementEndTransaction Response constructor
		/// </summary>
		
		public StatementEndTransactionResponse()
		{
		}
		///<summary>
		/// Creates a StatementEndTransactionResponse from an OFX node.
		/// </summary>
		
		internal StatementEndTransactionResponse(JLS node): base(node)
		{
			// Only OFXEXTENSION and STMTENDRS are read. For either one, the last occurrence wins.
			foreach (JLS child in node.ChildNodes)
			{
				//OfxExtensions
				if (child.LocalName.Equals("OFXEXTENSION"))
				{
					ofxExtension = new OfxExtensionType(child);
				}
				else if (child.LocalName.Equals("STMTENDRS"))
				{
					statementEndResponse = new StatementEndResponse(child);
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
		/// fieldStatementEndResponse.
		/// </summary>

		public StatementEndResponse StatementEndResponse
		{
			get
			{
				return statementEndResponse;
			}

			set
			{
				statementEndResponse = value;
			}
		}



		/// <summary>
		/// Writes the transaction response as an OFX element.
		/// </summary>

		internal void WriteStatementEndTransactionResponse(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			// Base-class children precede OFXEXTENSION and STMTENDRS.
			WriteXml(xmlWrite);

			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(xmlWrite, "OFXEXTENSION");
			}

			if (statementEndResponse != null)
			{
				statementEndResponse.WriteStatementEndResponse(xmlWrite, "STMTENDRS");
			}

			xmlWrite.WriteEndElement();
		}

	}

}
