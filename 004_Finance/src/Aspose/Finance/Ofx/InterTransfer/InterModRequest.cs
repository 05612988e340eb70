using System;
using System.Xml;

namespace Aspose.Finance.Ofx.InterTransfer
{
	/// <summary>
	/// Represents a InterModRequest Class. It identifies the funds transfer to be modified and its new details.
	/// </summary>
	public class InterModRequest : AbstractInterRequest
	{
		/// <summary>
		/// Constructor of InterModRequest Class
		/// </summary>
		public InterModRequest()
		{
		}
		/// <summary>
		/// Constructor of InterModRequest
		/// </summary>
		/// <param name="n">XMLNode n</param>
		internal InterModRequest(System.Xml.XmlNode n)
		{
			// The server ID and the transfer details are read independently, so either one may be
			// missing afterwards.
			foreach (System.Xml.XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901578589)))
					this.serverId = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901578571)))
					this.transferInfo = new TransferInfo(child);
			}
		}
		/// <summary>
		/// Gets or sets the ID of transaction to be modified.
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
		/// Gets or sets the TransferInfo field
		/// </summary>
		/// <value>TransferInfo</value>
		public TransferInfo TransferInfo
		{
			get
			{
				return transferInfo;
			}
			set
			{
				transferInfo = value;
			}
		}

		/// <summary>
		/// The server ID is written before the transfer details, and each is written only when set.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (this.serverId != null)
				xtw.WriteElementString(StringTable2.fmp(1901578589), this.serverId);
			if (this.transferInfo != null)
				this.transferInfo.WriteTransferXml(xtw, StringTable2.fmp(1901578571));
			xtw.WriteEndElement();
		}
		private string serverId;
		private TransferInfo transferInfo;
	}
}
