/*
 * Wraps an amortization reply in a transaction envelope derived from AbstractTransactionResponse.
 * The base constructor first reads the shared envelope parts from the same node. This constructor
 * then scans the children again for an extension and the inner AmortizationResponse.
 * WriteAmortizationTransactionResponse emits the base parts, then the extension, then the reply.
 */
using System;

namespace Aspose.Finance.Ofx.Loan
{
	public class AmortizationTransactionResponse : AbstractTransactionResponse
	{
		private OfxExtensionType _extension;

		private AmortizationResponse _amortizationResponse;

		public AmortizationTransactionResponse()
		{
		}

		internal AmortizationTransactionResponse(System.Xml.XmlNode messageRootNode) : base(messageRootNode)
		{
			// Children handled by the base match neither name here and are skipped; a repeated
			// name keeps the last element.
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					this._extension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564832)))
				{
					this._amortizationResponse = new AmortizationResponse(childNode);
				}
			}
		}

		public OfxExtensionType OfxExtension
		{
			get
			{
				return this._extension; 
			}

			set
			{
				 this._extension = value; 
			}
		}
		
		public AmortizationResponse AmortizationResponse
		{
			get
			{
				return this._amortizationResponse; 
			}

			set
			{
				 this._amortizationResponse = value; 
			}
		}

        internal void WriteAmortizationTransactionResponse(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			// Called right after the start tag so the envelope parts sit inside this element,
			// before the extension and the response.
			base.WriteXml(writer);
			
			if (this._extension != null)
			{
				this._extension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			if (this._amortizationResponse != null)
			{
				this._amortizationResponse.WriteAmortizationResponse(writer, StringTable2.fmp(1901564832));
			}
			
			writer.WriteEndElement();
		}
	}
}
