using System;
using System.Xml;
namespace Aspose.Finance.Ofx.InterTransfer
{
	/// <summary>
	/// InterCancellationResponse class
	/// </summary>
	public class InterCancellationResponse : AbstractInterResponse
	{
		/// <summary>
		/// Constructor of InterCancellationResponse class
		/// </summary>
		public InterCancellationResponse()
		{
		}
		/// <summary>
		/// Constructor of InterCancellationResponse class
		/// </summary>
		/// <param name="n">XMLNode n</param>
		internal InterCancellationResponse(System.Xml.XmlNode n)
		{
			// Only the server ID child is read, and the last one found wins.
			foreach (System.Xml.XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901578589)))
					this.serverId = child.InnerText;
			}
		}


		/// <summary>
		/// Gets or sets the ID of the cancelled transaction.
		/// </summary>
		/// <value>ServerId</value>
		public string ServerId
		{
			get
			{
				return serverId;
			}
			set
			{
				serverId = value;
			}
		}

		/// <summary>
		/// Without a server ID this writes an empty element of the given name.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (this.serverId != null)
				xtw.WriteElementString(StringTable2.fmp(1901578589), this.serverId);
			xtw.WriteEndElement();
		}
		private string serverId;
	}
}
