/*
 * Wraps an amortization request in a transaction envelope derived from AbstractTransactionRequest.
 * The base constructor first reads the shared envelope parts from the same node. This constructor
 * then scans the children again for an extension and the inner AmortizationRequest. Writing
 * mirrors that order, with the base parts first.
 */
using System;

namespace Aspose.Finance.Ofx.Loan
{
	public class AmortizationTransactionRequest : AbstractTransactionRequest
	{
		private OfxExtensionType _extension;

		private AmortizationRequest _amortizationRequest;

		public AmortizationTransactionRequest()
		{
		}

		internal AmortizationTransactionRequest(System.Xml.XmlNode messageRootNode) : base(messageRootNode)
		{
			// Children the base already consumed are seen again here but match neither name, so
			// they are skipped, as are unknown ones.
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					this._extension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564849)))
				{
					this._amortizationRequest = new AmortizationRequest(childNode);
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
		
		public AmortizationRequest AmortizationRequest
		{
			get
			{
				return this._amortizationRequest; 
			}

			set
			{
				 this._amortizationRequest = value; 
			}
		}

        internal void WriteAmortizationTransactionRequest(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			// Must come right after WriteStartElement so the base parts land inside this element,
			// ahead of the extension and the request.
			base.WriteXml(writer);
			
			if (this._extension != null)
			{
				this._extension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			if (this._amortizationRequest != null)
			{
				this._amortizationRequest.WriteXml(writer, StringTable2.fmp(1901564849));
			}
			
			writer.WriteEndElement();
		}
	}
}
