/*
 * Wraps a LoanMailResponse in a transaction envelope derived from AbstractTransactionResponse. The
 * base constructor reads the envelope parts from the node first, and then this constructor picks
 * out an extension and the inner response. Writing emits the base parts, the extension and the
 * response in that order, and LoanMailSyncResponse writes one of these for each entry.
 */
using System;

namespace Aspose.Finance.Ofx.Loan
{
	public class LoanMailTransactionResponse : AbstractTransactionResponse
	{
		private OfxExtensionType _extension;

		private LoanMailResponse _loanMailResponse;

		public LoanMailTransactionResponse()
		{
		}

		internal LoanMailTransactionResponse(System.Xml.XmlNode messageRootNode) : base(messageRootNode)
		{
			// Children already read by the base match neither name here and are skipped; a
			// repeated name keeps the last one.
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					this._extension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564487)))
				{
					this._loanMailResponse = new LoanMailResponse(childNode);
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
		
		public LoanMailResponse LoanMailResponse
		{
			get
			{
				return this._loanMailResponse; 
			}

			set
			{
				 this._loanMailResponse = value; 
			}
		}

        internal void WriteLoanMailTransactionResponse(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			// Must follow the start tag so the envelope parts sit inside this element, ahead of
			// the extension and the response.
			base.WriteXml(writer);
			
			if (this._extension != null)
			{
				this._extension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			if (this._loanMailResponse != null)
			{
				this._loanMailResponse.WriteLoanMailResponse(writer, StringTable2.fmp(1901564487));
			}
			
			writer.WriteEndElement();
		}
	}
}
