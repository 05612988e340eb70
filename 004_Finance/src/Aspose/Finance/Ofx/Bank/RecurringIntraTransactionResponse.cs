namespace Aspose.Finance.Ofx.Bank
{

	using BaseTransactionResponse = Aspose.Finance.Ofx.AbstractTransactionResponse;

	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Transaction wrapper for a recurring intrabank transfer response.
	/// </summary>
	public class RecurringIntraTransactionResponse : AbstractTransactionResponse
	{

		/// <summary>
		/// fieldOfxExtension.
		/// </summary>

        private OfxExtensionType ofxExtension;
		/// <summary>
		/// fieldResponse.
		/// </summary>

		private AbstractRecurringIntraResponse response;
		/// <summary>
		/// Default RecurringIntraTransactionResponse constructor
		/// </summary>

		public RecurringIntraTransactionResponse()
		{
		}
		/// <summary>
		/// Creates a RecurringIntraTransactionResponse from an OFX node.
		/// </summary>

		internal RecurringIntraTransactionResponse(JLS node): base(node)
		{
			// Three tags share the response field, so the last one read wins.
			foreach (JLS child in node.ChildNodes)
			{
				//OfxExtensions
				if (child.LocalName.Equals("OFXEXTENSION"))
				{
					ofxExtension = new OfxExtensionType(child);
				}
				else if (child.LocalName.Equals("INTERTRNRS"))
				{
					response = new RecurringIntraResponse(child);
				}
				else if (child.LocalName.Equals("INTERTRNMODRS"))
				{
					response = new RecurringIntraModResponse(child);
				}
				else if (child.LocalName.Equals("RECINSTCANCRS"))
				{
					response = new RecurringIntraCancellationResponse(child);
				}
			}
		}

		/// <summary>
		/// OFX extension.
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
		/// Wrapped recurring transfer response.
		/// </summary>

		public AbstractRecurringIntraResponse Response
		{
			get
			{
				return response;
			}

			set
			{
				response = value;
			}
		}

		/// <summary>
		/// Writes the transaction response as an OFX element.
		/// </summary>
		
		internal void WriteRecurringIntraTransactionResponse(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			WriteXml(xmlWrite);
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(xmlWrite, "OFXEXTENSION");
			}

			if (response != null)
			{
				// The dispatch is by runtime type. Unrecognised subtypes of
				// AbstractRecurringIntraResponse are omitted from the output.
				if (response is RecurringIntraResponse)
				{
					((RecurringIntraResponse) response).WriteRecurringIntraResponse(xmlWrite, "INTERTRNRS");
				}
				else if (response is RecurringIntraModResponse)
				{
					((RecurringIntraModResponse) response).WriteRecurringIntraModResponseXml(xmlWrite, "INTERTRNMODRS");
				}
				else if (response is RecurringIntraCancellationResponse)
				{
					((RecurringIntraCancellationResponse) response).WriteRecurringIntraCancellationResponseXml(xmlWrite, "RECINSTCANCRS");
				}
			}

			xmlWrite.WriteEndElement();
		}

	}

}
