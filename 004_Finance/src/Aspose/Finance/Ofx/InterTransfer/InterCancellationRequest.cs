using System;
using System.Xml;
namespace Aspose.Finance.Ofx.InterTransfer
{
	/// <summary>
	/// Represents a InterCancellationRequest Class. It identifies the funds transfer to be cancelled.
	/// </summary>
	public class InterCancellationRequest : AbstractInterRequest
	{
		/// <summary>
		/// Constructor of InterCancellationRequest Class
		/// </summary>
		public InterCancellationRequest()
		{
		}
		/// <summary>
		/// constructor of InterCancellationRequest Class
		/// </summary>
		/// <param name="n">XMLNode n</param>
		internal InterCancellationRequest(System.Xml.XmlNode n)
		{
			// Only the server ID child is read, and the last one found wins.
			foreach (System.Xml.XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901578589)))
					this.serverId = child.InnerText;
			}
		}


		/// <summary>
		/// Gets or sets the ID of transaction to be cancelled.
		/// </summary>
		/// <value>ServerID</value>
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
