using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Email
{
	/// <summary>
	/// Represents simplified EMAIL OFX string.
	/// </summary>
	public class MailRequest
	{
		/// <summary>
		/// Represents constructor of MailRequest Class.
		/// </summary>
		public MailRequest()
		{
		}

		/// <summary>
        ///Represents overloaded constructor of MailRequest Class.
		/// </summary>
		/// <param name="n"> Instance of XmlNode</param>
		internal MailRequest(System.Xml.XmlNode n)
		{
			// Only the mail element is read. Other children are ignored, and if the element is
			// repeated the last one wins.
			foreach (System.Xml.XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901579196)))
					this.mail = new Mail(child);
			}
		}
		/// <summary>
		/// Represents the property to Gets or Sets Mail.
		/// </summary>
		/// <value>Instance of Mail</value>
		public Mail Mail
		{
			get
			{
				return mail;
			}
			set
			{
				mail = value;
			}
		}

		/// <summary>
		/// With no mail set, this writes an empty element of the given name.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (this.mail != null)
				this.mail.SerializeMail(xtw, StringTable2.fmp(1901579196));
			xtw.WriteEndElement();
		}

		private Mail mail;
	}
}
