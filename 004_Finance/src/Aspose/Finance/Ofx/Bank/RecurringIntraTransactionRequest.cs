namespace Aspose.Finance.Ofx.Bank
{
	using BaseTransactionRequest = Aspose.Finance.Ofx.AbstractTransactionRequest;

	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Transaction wrapper for a recurring intrabank transfer request.
	/// </summary>
	public class RecurringIntraTransactionRequest : AbstractTransactionRequest
	{

		/// <summary>
		/// fieldOfxExtension.
		/// </summary>
		
		private OfxExtensionType ofxExtension;
		/// <summary>
		/// fieldRequest.
		/// </summary>
		
		private AbstractRecurringIntraRequest request;
		/// <summary>
		/// Default RecurringIntraTransactionRequest constructor
		/// </summary>
		
		public RecurringIntraTransactionRequest()
		{
		}
		/// <summary>
		/// Creates a RecurringIntraTransactionRequest from an OFX node.
		/// </summary>
		
		internal RecurringIntraTransactionRequest(JLS node): base(node)
		{
			// Three tags fill the same request field, so only the last one present survives
			// parsing.
			foreach (JLS child in node.ChildNodes)
			{
				//OfxExtensions
				if (child.LocalName.Equals("OFXEXTENSION"))
				{
					ofxExtension = new OfxExtensionType(child);
				}
				else if (child.LocalName.Equals("INTERTRNRQ"))
				{
					// The tag picks the concrete type, and that runtime type later picks the tag
					// written back out.
					request = new RecurringIntraRequest(child);
				}
				else if (child.LocalName.Equals("INTERTRNMODRQ"))
				{
					request = new RecurringIntraModRequest(child);
				}
				else if (child.LocalName.Equals("RECINSTCANCRQ"))
				{
					request = new RecurringIntraCancellationRequest(child);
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
		/// Wrapped recurring transfer request.
		/// </summary>

		public AbstractRecurringIntraRequest Request
		{
			get
			{
				return request;
			}

			set
			{
				request = value;
			}
		}

		/// <summary>
		/// Writes the transaction request as an OFX element.
		/// </summary>

		internal void WriteRecurringIntraTransactionRequest(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			xmlWrite.WriteStartElement(nodeName);
			// Base-class children are written before OFXEXTENSION and the wrapped request.
			WriteXml(xmlWrite);
			if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(xmlWrite, "OFXEXTENSION");
			}

			if (request != null)
			{
				// The tag comes from the runtime type. A request of any other
				// AbstractRecurringIntraRequest subtype is not written at all.
				if (request is RecurringIntraRequest)
				{
					((RecurringIntraRequest) request).WriteRecurringIntraRequest(xmlWrite, "INTERTRNRQ");
				}
				else if (request is RecurringIntraModRequest)
				{
					((RecurringIntraModRequest) request).WriteRecurringIntraModRequestXml(xmlWrite, "INTERTRNMODRQ");
				}
				else if (request is RecurringIntraCancellationRequest)
				{
					((RecurringIntraCancellationRequest) request).WriteRecurringIntraCancellationRequestXml(xmlWrite, "RECINSTCANCRQ");
				}
			}

			xmlWrite.WriteEndElement();
		}

	}

}
