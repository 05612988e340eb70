using System;
using System.Xml;
using System.Collections.Generic;
using Aspose.Finance.Ofx.Email;

namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// Represents EMAIL Response in the MessageSet Collection.
	/// </summary>
	public class EmailResponseMessageSetV1 : AbstractResponseMessageSet
	{
		/// <summary>
		/// Represents constructor of EmailResponseMessageSetV1 Class.
		/// </summary>
		public EmailResponseMessageSetV1()
		{
		}

		/// <summary>
		/// Represents overloaded constructor of EmailResponseMessageSetV1 Class.
		/// </summary>
		/// <param name="n">The instance of XMLNode</param>
		internal EmailResponseMessageSetV1(XmlNode n)
		{

			// Each child is sorted into one of three lists by element name, keeping document order
			// inside each list. Unknown children are dropped.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901586014)))
					this.MailTransactionResponses.Add(new MailTransactionResponse(child));
				else if (child.LocalName.Equals(StringTable2.fmp(1901585932)))
					this.MailSyncResponses.Add(new MailSyncResponse(child));
				else if (child.LocalName.Equals(StringTable2.fmp(1901585983)))
					this.GetMimeTransactionResponses.Add(new GetMimeTransactionResponse(child));
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the collecton of simplified EMAIL response message.
		/// </summary>
		/// <value>List of MailTransactionResponses</value>
		public List<MailTransactionResponse> MailTransactionResponses
		{
			// Reading this property creates an empty list on first use. The setter may store null,
			// and writing then treats that as empty.
			get
			{
				if (this.mailTransactionResponses == null)
					this.mailTransactionResponses = new List<MailTransactionResponse>();
				return this.mailTransactionResponses;
			}
			set
			{
				this.mailTransactionResponses = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the collecton of structure EMAIL response message.
		/// </summary>
		/// <value>List of MailSyncResponses</value>
		public List<MailSyncResponse> MailSyncResponses
		{
			get
			{
				if (this.mailSyncResponses == null)
					this.mailSyncResponses = new List<MailSyncResponse>();
				return this.mailSyncResponses;
			}
			set
			{
				this.mailSyncResponses = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the collection of GetMIME EMAIL response message.
		/// </summary>
		/// <value>List of GetMimeTransactionResponses</value>
		public List<GetMimeTransactionResponse> GetMimeTransactionResponses
		{
			get
			{
				if (this.getMimeTransactionResponses == null)
					this.getMimeTransactionResponses = new List<GetMimeTransactionResponse>();
				return this.getMimeTransactionResponses;
			}
			set
			{
				this.getMimeTransactionResponses = value;
			}
		}

		/// <summary>
		/// The output is grouped by kind: mail transactions first, then sync responses, then MIME
		/// responses. Empty or null lists write nothing.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (mailTransactionResponses != null && mailTransactionResponses.Count > 0)
			{
				foreach (MailTransactionResponse mtr in this.mailTransactionResponses)
					mtr.WriteElement(xtw, StringTable2.fmp(1901586014));
			}
			if (mailSyncResponses != null && mailSyncResponses.Count > 0)
			{
				foreach (MailSyncResponse msr in this.mailSyncResponses)
					msr.WriteElement(xtw, StringTable2.fmp(1901585932));
			}
			if (getMimeTransactionResponses != null && getMimeTransactionResponses.Count > 0)
			{
				foreach (GetMimeTransactionResponse gmtr in this.getMimeTransactionResponses)
					gmtr.WriteElement(xtw, StringTable2.fmp(1901585983));
			}
			xtw.WriteEndElement();
		}
		private List<MailTransactionResponse> mailTransactionResponses;
		private List<MailSyncResponse> mailSyncResponses;
		private List<GetMimeTransactionResponse> getMimeTransactionResponses;
	}
}
