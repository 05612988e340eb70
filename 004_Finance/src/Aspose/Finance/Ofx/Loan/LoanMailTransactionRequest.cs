/*
 * Wraps a LoanMailRequest in a transaction envelope derived from AbstractTransactionRequest. The
 * base constructor reads the envelope parts from the node first, and then this constructor picks
 * out an extension and the inner request. Writing emits the base parts, the extension and the
 * request in that order, and LoanMailSyncRequest writes one of these for each entry.
 */
using System;

namespace Aspose.Finance.Ofx.Loan
{
	public class LoanMailTransactionRequest : AbstractTransactionRequest
	{
		private OfxExtensionType _extension;

		private LoanMailRequest _loanMailRequest;

		public LoanMailTransactionRequest()
		{
		}

		internal LoanMailTransactionRequest(System.Xml.XmlNode messageRootNode) : base(messageRootNode)
		{
			// Children already read by the base match neither name here and are skipped; a
			// repeated name keeps the last one.
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					this._extension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564500)))
				{
					this._loanMailRequest = new LoanMailRequest(childNode);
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
		
		public LoanMailRequest LoanMailRequest
		{
			get
			{
				return this._loanMailRequest; 
			}

			set
			{
				 this._loanMailRequest = value; 
			}
		}

        internal void WriteLoanMailTransactionRequest(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			// Must follow the start tag so the envelope parts sit inside this element, ahead of
			// the extension and the request.
			base.WriteXml(writer);
			
			if (this._extension != null)
			{
				this._extension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			if (this._loanMailRequest != null)
			{
				this._loanMailRequest.WriteLoanMailRequest(writer, StringTable2.fmp(1901564500));
			}
			
			writer.WriteEndElement();
		}
	}
}
