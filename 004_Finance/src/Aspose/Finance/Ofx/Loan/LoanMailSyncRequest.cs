/*
 * Holds a loan mail synchronization request on top of the sync parts that AbstractSyncRequest
 * reads and writes. It adds two bool options, a source loan account, an extension and a list of
 * LoanMailTransactionRequest entries. The base constructor reads the shared parts from the node
 * first, and then this constructor scans the same children for its own parts.
 * WriteLoanMailSyncRequest writes, in order, the base parts, the two options, the account, the
 * extension and then each entry.
 */
using System;
using System.Collections.Generic;

namespace Aspose.Finance.Ofx.Loan
{
	public class LoanMailSyncRequest : AbstractSyncRequest
	{
		/// <summary>
		/// Both options default to false and have no presence flag, unlike auto-pay in LoanClosing.
		/// </summary>
		private bool _includeImages;

		private bool _useHtml;

		private LoanAccount _loanAccountFrom;

		private OfxExtensionType _extension;

		private List<LoanMailTransactionRequest> _mailTransactionRequests;

		public LoanMailSyncRequest()
		{
		}

		internal LoanMailSyncRequest(System.Xml.XmlNode messageRootNode) : base(messageRootNode)
		{
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901579177)))
				{
					// The text is converted by InvariantFormatter.ParseBoolean; a missing element
					// leaves the option false.
					this._includeImages = InvariantFormatter.ParseBoolean(childNode.InnerText);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579097)))
				{
					this._useHtml = InvariantFormatter.ParseBoolean(childNode.InnerText);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901578534)))
				{
					this._loanAccountFrom = new LoanAccount(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					this._extension = new OfxExtensionType(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901564556)))
				{
					// Goes through the lazy property, so the list is created on the first matching
					// child; entries keep document order.
					this.LoanMailTransactionRequests.Add(new LoanMailTransactionRequest(childNode));
				}
			}
		}

		public bool IncludeImages
		{
			get
			{
				return this._includeImages; 
			}

			set
			{
				 this._includeImages = value; 
			}
		}
		
		public bool UseHtml
		{
			get
			{
				return this._useHtml; 
			}

			set
			{
				 this._useHtml = value; 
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
		public List<LoanMailTransactionRequest> LoanMailTransactionRequests
		{
			get
			{
				if (this._mailTransactionRequests == null)
				{
					this._mailTransactionRequests = new List<LoanMailTransactionRequest>();
				}

				return this._mailTransactionRequests; 
			}

			set
			{
				 this._mailTransactionRequests = value; 
			}
		}

        internal void WriteLoanMailSyncRequest(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			// Must follow the start tag so the shared sync parts come first inside this element.
			base.WriteXml(writer);
			
			// Both options are written unconditionally, so a request read without them is written
			// back with explicit false values.
			writer.WriteElementString(StringTable2.fmp(1901579177), InvariantFormatter.ToInvariantString(this._includeImages));
			
			writer.WriteElementString(StringTable2.fmp(1901579097), InvariantFormatter.ToInvariantString(this._useHtml));
			
			if (this._loanAccountFrom != null)
			{
				this._loanAccountFrom.WriteXml(writer, StringTable2.fmp(1901578534));
			}
			
			if (this._extension != null)
			{
				this._extension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			// Checks the field so writing never allocates a list; an empty list adds no entries.
			if (this._mailTransactionRequests != null && this._mailTransactionRequests.Count > 0)
			{
				foreach (LoanMailTransactionRequest request in this._mailTransactionRequests)
				{
					request.WriteLoanMailTransactionRequest(writer, StringTable2.fmp(1901564556));
				}
			}
			
			writer.WriteEndElement();
		}
	}
}
