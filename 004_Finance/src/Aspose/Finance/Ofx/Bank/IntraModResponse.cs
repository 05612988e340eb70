using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.2</para>
	/// <para>Intrabank Transfer Modification Response</para>
	/// </summary>
	public class IntraModResponse : AbstractIntraResponse
	{
		public IntraModResponse()
		{ }

		/// <summary>
		/// Only these three children are kept; anything else in the node is discarded.
		/// </summary>
		internal IntraModResponse(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.LocalName.Equals("SRVRTID"))
					this.serverId = child.InnerText;
				else if(child.LocalName.Equals("XFERINFO"))
					this.transferInfo = new TransferInfo(child);
				else if(child.LocalName.Equals("XFERPRCSTS"))
					this.transferProcessingStatus = new TransferProcessingStatus(child);
			}
		}

		private string serverId;
		/// <summary>
		/// <para>Server Id</para>
		/// <para>Server transaction identifier.</para>
		/// </summary>
		public string ServerId
		{
			get { return this.serverId; }
			set { this.serverId = value; }
		}

		private TransferInfo transferInfo;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.4.7.2</para>
		/// <para>Transfer Request Transaction Detail</para>
		/// </summary>
		public TransferInfo TransferInfo
		{
			get { return this.transferInfo; }
			set { this.transferInfo = value; }
		}

		private TransferProcessingStatus transferProcessingStatus;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.4.7.7</para>
		/// <para>Transfer Processing Status</para>
		/// </summary>
		public TransferProcessingStatus TransferProcessingStatus
		{
			get { return this.transferProcessingStatus; }
			set { this.transferProcessingStatus = value; }
		}

		/// <summary>
		/// Writes in a fixed order: SRVRTID, XFERINFO, XFERPRCSTS, each only when non-null.
		/// </summary>
		internal void WriteIntraModResponseXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			if(null != this.serverId)
				tw.WriteElementString("SRVRTID", this.serverId);

			if(null != this.transferInfo)
				this.transferInfo.WriteTransferXml(tw, "XFERINFO");

			if(null != this.transferProcessingStatus)
				this.transferProcessingStatus.WriteProcessingStatusXml(tw, "XFERPRCSTS");

			tw.WriteEndElement(); // "IntraModResponse"
		}
	}
}
