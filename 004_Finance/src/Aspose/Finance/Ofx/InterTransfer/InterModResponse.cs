using System;
using System.Xml;
namespace Aspose.Finance.Ofx.InterTransfer
{
	/// <summary>
	/// InterModResponse class
	/// </summary>
	public class InterModResponse : AbstractInterResponse
	{
		/// <summary>
		/// Constructor of InterModResponse class
		/// </summary>
		public InterModResponse()
		{
		}
		/// <summary>
		/// Constructor of InterModResponse class
		/// </summary>
		/// <param name="n">XMLNode n</param>
		internal InterModResponse(System.Xml.XmlNode n)
		{
			// The three parts are optional and read independently. If an element is repeated, the
			// last one wins.
			foreach (System.Xml.XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901578589)))
					this.serverId = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901578571)))
					this.transferInfo = new TransferInfo(child);
				else if (child.LocalName.Equals(StringTable2.fmp(1901578616)))
					this.transferProcessingStatus = new TransferProcessingStatus(child);
			}
		}
		/// <summary>
		/// Gets or sets the ServerId field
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
		/// Gets or sets the TransferProcessingStatus field
		/// </summary>
		/// <value>TransferProcessingStatus</value>
		public TransferProcessingStatus TransferProcessingStatus
		{
			get
			{
				return transferProcessingStatus;
			}
			set
			{
				transferProcessingStatus = value;
			}
		}

		/// <summary>
		/// The output order is server ID, transfer details, then processing status. Null parts are
		/// left out.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (this.serverId != null)
				xtw.WriteElementString(StringTable2.fmp(1901578589), this.serverId);
			if (this.transferInfo != null)
				this.transferInfo.WriteTransferXml(xtw, StringTable2.fmp(1901578571));
			if (this.transferProcessingStatus != null)
				this.transferProcessingStatus.WriteProcessingStatusXml(xtw, StringTable2.fmp(1901578616));
			xtw.WriteEndElement();
		}
		private string serverId;
		private TransferInfo transferInfo;
		private TransferProcessingStatus transferProcessingStatus;
	}
}
