using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Email
{
	/// <summary>
	/// Represents Mail Sync Response of structure EMAIL OFX transaction.
	/// </summary>
	public class MailSyncResponse : AbstractSyncResponse
	{
		/// <summary>
		/// Represents constructor of MailSyncResponse Class.
		/// </summary>
		public MailSyncResponse()
		{
		}

		/// <summary>
        /// Represents overloaded constructor of MailSyncResponse Class.
		/// </summary>
		/// <param name="n">Instance of XMLNode</param>
		internal MailSyncResponse(XmlNode n) : base(n)
		{
			// Transaction responses are appended in document order. A repeated extension element
			// replaces the earlier one.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901579079)))
					this.ofxExtension = new OfxExtensionType(child);
				else if (child.LocalName.Equals(StringTable2.fmp(1901586014)))
					this.MailTransactionResponses.Add(new MailTransactionResponse(child));
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the struct response EMAIL OFX.
		/// </summary>
		/// <value>The OFX extension.</value>
		public OfxExtensionType OfxExtension
		{
			get
			{
				return this.ofxExtension;
			}
			set
			{
				this.ofxExtension = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the collection of EMAIL response structure.
		/// </summary>
		/// <value>List of MailTransactionResponses</value>
		public System.Collections.Generic.List<MailTransactionResponse> MailTransactionResponses
		{
			get
			{
				// Reading this property creates an empty list on first use, so it never returns
				// null unless the setter has stored null.
				if (this.mailTransactionResponses == null)
					this.mailTransactionResponses = new System.Collections.Generic.List<MailTransactionResponse>();
				return this.mailTransactionResponses;
			}
			set
			{
				this.mailTransactionResponses = value;
			}
		}

		/// <summary>
		/// The base fields are written first, then the optional extension, then each transaction
		/// response in list order.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			WriteXml(xtw);
			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
			if (this.mailTransactionResponses != null && this.mailTransactionResponses.Count > 0)
			{
				foreach (MailTransactionResponse mtr in this.mailTransactionResponses)
					mtr.WriteElement(xtw, StringTable2.fmp(1901586014));
			}
			xtw.WriteEndElement();
		}
		private OfxExtensionType ofxExtension;
		private System.Collections.Generic.List<MailTransactionResponse> mailTransactionResponses;
	}
}
