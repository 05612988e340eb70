using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Email
{
	/// <summary>
	/// Represent Mail Transaction Request of mime EMAIL OFX transaction.
	/// </summary>
	public class MailTransactionRequest : AbstractTransactionRequest
	{
		/// <summary>
		/// Represents constructor of MailTransactionRequest Class.
		/// </summary>
		public MailTransactionRequest()
		{
		}

		/// <summary>
		/// Represents overoaded constructor of MailTransactionRequest Class.
		/// </summary>
		/// <param name="n">Instance of XMLNode</param>
		internal MailTransactionRequest(XmlNode n) : base(n)
		{
			// Only the last extension and the last mail request found are kept. Other child
			// elements are skipped.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901579079)))
					this.ofxExtension = new OfxExtensionType(child);
				else if (child.LocalName.Equals(StringTable2.fmp(1901585998)))
					this.mailRequest = new MailRequest(child);
			}
		}

		/// <summary>
		/// Represents the Property to Get or Set the response structure of Ofx.
		/// </summary>
		/// <value>The OFX extension.</value>
		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}
			set
			{
				ofxExtension = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the EMAIL MAIL request.
		/// </summary>
		/// <value>Instance of MailRequest</value>
		public MailRequest MailRequest
		{
			get
			{
				return mailRequest;
			}
			set
			{
				mailRequest = value;
			}
		}

		/// <summary>
		/// The base fields go first through WriteXml, then the optional extension, then the
		/// optional mail request, matching the order the parser reads.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			WriteXml(xtw);
			if (ofxExtension != null)
				this.ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
			if (this.mailRequest != null)
				this.mailRequest.WriteElement(xtw, StringTable2.fmp(1901585998));
			xtw.WriteEndElement();
		}

		private OfxExtensionType ofxExtension;
		private MailRequest mailRequest;
	}
}
