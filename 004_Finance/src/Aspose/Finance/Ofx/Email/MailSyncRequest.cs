using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Email
{
	/// <summary>
	/// Represents Mail Sync Request Of Structure Mime EMAIL OFX transaction.
	/// </summary>
	public class MailSyncRequest : AbstractSyncRequest
	{
		/// <summary>
		/// Represents constructor of MailSyncRequest Class.
		/// </summary>
		public MailSyncRequest()
		{
		}

		/// <summary>
		/// Represents overloaded constructor of MailSyncRequest Class.
		/// </summary>
		/// <param name="n"> Instance of XMLNode</param>
		internal MailSyncRequest(XmlNode n) : base(n)
		{
			// The two flags stay false unless their element is present. Transaction children are
			// added to the list in document order, and so are duplicates.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901579177)))
					this.includeImages = InvariantFormatter.ParseBoolean(child.InnerText);
				else if (child.LocalName.Equals(StringTable2.fmp(1901579097)))
					this.useHtml = InvariantFormatter.ParseBoolean(child.InnerText);
				else if (child.LocalName.Equals(StringTable2.fmp(1901579079)))
					this.ofxExtension = new OfxExtensionType(child);
				else if (child.LocalName.Equals(StringTable2.fmp(1901586094)))
					this.MailTransactionRequests.Add(new MailTransactionRequest(child));
			}
		}

		/// <summary>
		/// Represents the property to Get or Set the IncludeImages.
		/// </summary>
		/// <value>The include images.</value>
		public bool IncludeImages
		{
			get
			{
				return includeImages;
			}
			set
			{
				includeImages = value;
			}
		}

		/// <summary>
		/// Represents the property to Get or Set the flag to use HTML or not
		/// </summary>
		/// <value>The use HTML.</value>
		public bool UseHtml
		{
			get
			{
				return this.useHtml;
			}
			set
			{
				this.useHtml = value;
			}
		}

		/// <summary>
		/// Represents the Property to Get or Set the Ofx StructureStruct.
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
		/// Represents the property to Get or Set the collection of Mail Structure.
		/// </summary>
		/// <value>List of MailTransactionRequests</value>
		public System.Collections.Generic.List<MailTransactionRequest> MailTransactionRequests
		{
			// Reading this property creates an empty list on first use, so it never returns null
			// unless the setter has stored null.
			get
			{
				if (this.mailTransactionRequests == null)
					this.mailTransactionRequests = new System.Collections.Generic.List<MailTransactionRequest>();
				return this.mailTransactionRequests;
			}
			set
			{
				this.mailTransactionRequests = value;
			}
		}

		/// <summary>
		/// Both flags are always written, even when false, while the extension and the transactions
		/// are written only when present. The base fields come first.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			WriteXml(xtw);
			xtw.WriteElementString(StringTable2.fmp(1901579177), InvariantFormatter.ToInvariantString(includeImages));
			xtw.WriteElementString(StringTable2.fmp(1901579097), InvariantFormatter.ToInvariantString(this.useHtml));
			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
			// An empty or null list writes no transaction elements. Each element keeps the order
			// of the list.
			if (this.mailTransactionRequests != null && this.mailTransactionRequests.Count > 0)
			{
				foreach (MailTransactionRequest mtr in this.mailTransactionRequests)
					mtr.WriteElement(xtw, StringTable2.fmp(1901586094));
			}
			xtw.WriteEndElement();
		}

		private bool includeImages;
		private bool useHtml;
		private OfxExtensionType ofxExtension;
		private System.Collections.Generic.List <MailTransactionRequest> mailTransactionRequests;
	}
}
