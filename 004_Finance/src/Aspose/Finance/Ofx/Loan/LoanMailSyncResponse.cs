/*
 * Holds a loan mail synchronization reply on top of the sync parts that AbstractSyncResponse reads
 * and writes. It adds a source loan account, an extension and a list of
 * LoanMailTransactionResponse entries. The base constructor reads the shared parts first, and then
 * this constructor scans the same children for its own parts. WriteLoanMailSyncResponse writes the
 * base parts, the account, the extension and then each entry.
 */
using System;
using System.Collections.Generic;

namespace Aspose.Finance.Ofx.Loan
{
	public class LoanMailSyncResponse : AbstractSyncResponse
	{
		private LoanAccount _loanAccountFrom;

		private OfxExtensionType _extension;

		private List<LoanMailTransactionResponse> _loanMailTransactionResponses;

		public LoanMailSyncResponse()
		{
		}

		/// <summary>
		/// Children matched by the base constructor are seen again here and skipped, as are unknown
		/// ones.
		/// </summary>
		internal LoanMailSyncResponse(System.Xml.XmlNode messageRootNode) : base(messageRootNode)
		{
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					this._loanAccountFrom = new LoanAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					this._extension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564576)))
				{
					// Goes through the lazy property, so the list appears with the first matching
					// child and keeps document order.
					this.LoanMailTransactionResponses.Add(new LoanMailTransactionResponse(childNode));
				}
			}
		}

		public LoanAccount LoanAccountFrom
		{
			get
			{
				return this._loanAccountFrom; 
			}

			set
			{
				 this._loanAccountFrom = value; 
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
		
		/// <summary>
		/// Never returns null: a missing list is created empty on first read, and assigning null
		/// only resets it.
		/// </summary>
		public List<LoanMailTransactionResponse> LoanMailTransactionResponses
		{
			get
			{
				if (this._loanMailTransactionResponses == null)
				{
					this._loanMailTransactionResponses = new List<LoanMailTransactionResponse>();
				}

				return this._loanMailTransactionResponses; 
			}

			set
			{
				 this._loanMailTransactionResponses = value; 
			}
		}

        internal void WriteLoanMailSyncResponse(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			// Called right after the start tag so the shared sync parts lead this element.
			base.WriteXml(writer);
			
			if (this._loanAccountFrom != null)
			{
				this._loanAccountFrom.WriteXml(writer, StringTable2.fmp(1901578534));
			}
			
			if (this._extension != null)
			{
				this._extension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			// Checks the field so writing never creates a list; an empty list adds no entries.
			if (this._loanMailTransactionResponses != null && this._loanMailTransactionResponses.Count > 0)
			{
				foreach (LoanMailTransactionResponse response in this._loanMailTransactionResponses)
				{
					response.WriteLoanMailTransactionResponse(writer, StringTable2.fmp(1901564576));
				}
			}
			
			writer.WriteEndElement();
		}
	}
}
