using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Email
{
	/// <summary>
	/// Represents Mail Transaction Response of structure EMAIL OFX transaction.
	/// </summary>
	public class MailTransactionResponse : AbstractTransactionResponse
	{
		/// <summary>
		/// Represents constructor of MailTransactionResponse Class.
		/// </summary>
		public MailTransactionResponse()
		{
		}

		/// <summary>
		/// Represents overloaded constructor of MailTransactionResponse Class.
		/// </summary>
		/// <param name="n">Instance of XMLNode</param>
		internal MailTransactionResponse(XmlNode n) : base(n)
		{
			// Only the last extension and the last mail response found are kept. Other child
			// elements are skipped.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901579079)))
					this.ofxExtension = new OfxExtensionType(child);
				else if (child.LocalName.Equals(StringTable2.fmp(1901586045)))
					this.mailResponse = new MailResponse(child);
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the Ofx extension.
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
		/// Represents the property to Get or Set the EMAIL MAIL response.
		/// </summary>
		/// <value>Instance of MailResponse</value>
		public MailResponse MailResponse
		{
			get
			{
				return mailResponse;
			}
			set
			{
				mailResponse = value;
			}
		}

		/// <summary>
		/// The base fields go first through WriteXml, then the optional extension, then the
		/// optional mail response.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			WriteXml(xtw);
			if (ofxExtension != null)
				this.ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
			if (this.mailResponse != null)
				this.mailResponse.WriteElement(xtw, StringTable2.fmp(1901586045));
			xtw.WriteEndElement();
		}
		private OfxExtensionType ofxExtension;
		private MailResponse mailResponse;
	}
}
