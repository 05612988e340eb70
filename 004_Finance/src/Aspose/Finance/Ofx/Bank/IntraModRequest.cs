using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.1</para>
	/// <para>Intrabank Transfer Modification Request</para>
	/// </summary>
	public class IntraModRequest : AbstractIntraRequest
	{
		public IntraModRequest()
		{ }

		/// <summary>
		/// Reads the server id and transfer detail; other children are dropped, and for repeats the
		/// last one wins.
		/// </summary>
		internal IntraModRequest(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.LocalName.Equals("SRVRTID"))
					this.serverId = child.InnerText;
				else if(child.LocalName.Equals("XFERINFO"))
					this.transferInfo = new TransferInfo(child);
			}
		}

		private string serverId;
		/// <summary>
		/// <para>ServerId</para>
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

		/// <summary>
		/// SRVRTID is written before XFERINFO whatever order the input used.
		/// </summary>
		internal void WriteIntraModRequestXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			if(null != this.serverId)
				tw.WriteElementString("SRVRTID", this.serverId);

			if(null != this.transferInfo)
				this.transferInfo.WriteTransferXml(tw, "XFERINFO");

			tw.WriteEndElement(); // "IntraModRequest"
		}
	}
}
