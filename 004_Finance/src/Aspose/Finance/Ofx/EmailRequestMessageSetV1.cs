using System.Xml;
using System.Collections.Generic;
using System;
using Aspose.Finance.Ofx.Email;

namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// Represents EMAIL Request in the MessageSet. 
	/// </summary>
	public class EmailRequestMessageSetV1 : AbstractRequestMessageSet
	{
		/// <summary>
		/// Represents constructor of EmailRequestMessageSetV1 Class.
		/// </summary>
		public EmailRequestMessageSetV1()
		{
		}

		/// <summary>
		/// Represents overloaded constructor of EmailRequestMessageSetV1 Class.
		/// </summary>
		/// <param name="n">Instance of XMLNode</param>
		internal EmailRequestMessageSetV1(XmlNode n)
		{
			// Each child is sorted into one of three lists by element name, keeping document order
			// inside each list. Unknown children are dropped.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901586094)))
					this.MailTransactionRequests.Add(new MailTransactionRequest(child));
				else if (child.LocalName.Equals(StringTable2.fmp(1901586024)))
					this.MailSyncRequests.Add(new MailSyncRequest(child));
				else if (child.LocalName.Equals(StringTable2.fmp(1901585947)))
					this.GetMimeTransactionRequests.Add(new GetMimeTransactionRequest(child));
			}
		}

		/// <summary>
		/// Represents the property to Get or Set the collection of EMAIL Request.
		/// </summary>
		/// <value>List of MailTransactionRequests</value>
		public List<MailTransactionRequest> MailTransactionRequests
		{
			// Reading this property creates an empty list on first use. The setter may store null,
			// and writing then treats that as empty.
			get
			{
				if (this.mailTransactionRequests == null)
					this.mailTransactionRequests = new List<MailTransactionRequest>();
				return this.mailTransactionRequests;
			}
			set
			{
				this.mailTransactionRequests = value;
			}
		}

		/// <summary>
		/// Represents the property to Get or Set the collection of Sync EMAIL Request.
		/// </summary>
		/// <value>List of MailSyncRequests</value>
		public List<MailSyncRequest> MailSyncRequests
		{
			get
			{
				if (this.mailSyncRequests == null)
					this.mailSyncRequests = new List<MailSyncRequest>();
				return this.mailSyncRequests;
			}
			set
			{
				this.mailSyncRequests = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the collection of Request MIME EMAIL.
		/// </summary>
		/// <value>List of GetMimeTransactionRequests</value>
		public List<GetMimeTransactionRequest> GetMimeTransactionRequests
		{
			get
			{
				if (this.getMimeTransactionRequests == null)
					this.getMimeTransactionRequests = new List<GetMimeTransactionRequest>();
				return this.getMimeTransactionRequests;
			}
			set
			{
				this.getMimeTransactionRequests = value;
			}
		}

		/// <summary>
		/// The three lists are written one after another, grouped by kind, so an input that mixed
		/// the kinds comes out regrouped. The element names here must match the ones the
		/// constructor reads.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (mailTransactionRequests != null && mailTransactionRequests.Count > 0)
			{
				foreach (MailTransactionRequest mtr in this.mailTransactionRequests)
					mtr.WriteElement(xtw, StringTable2.fmp(1901586094));
			}
			if (mailSyncRequests != null && mailSyncRequests.Count > 0)
			{
				foreach (MailSyncRequest msr in this.mailSyncRequests)
					msr.WriteElement(xtw, StringTable2.fmp(1901586024));
			}
			if (getMimeTransactionRequests != null && getMimeTransactionRequests.Count > 0)
			{
				foreach (GetMimeTransactionRequest gmtr in this.getMimeTransactionRequests)
					gmtr.WriteMimeTransactionXml(xtw, StringTable2.fmp(1901585947));
			}
			xtw.WriteEndElement();
		}

		private List<MailTransactionRequest> mailTransactionRequests;
		private List<MailSyncRequest> mailSyncRequests;
		private List<GetMimeTransactionRequest> getMimeTransactionRequests;
	}
}
