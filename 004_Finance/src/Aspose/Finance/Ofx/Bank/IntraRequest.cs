using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.5</para>
	/// <para>Intrabank Funds Transfer Request</para>
	/// </summary>
	public class IntraRequest : AbstractIntraRequest
	{
		public IntraRequest()
		{ }

		/// <summary>
		/// Only XFERINFO is read; a second XFERINFO replaces the first.
		/// </summary>
		internal IntraRequest(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.LocalName.Equals("XFERINFO"))
					this.transferInfo = new TransferInfo(child);
			}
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
		/// With no transfer info this writes an empty element under the caller's name.
		/// </summary>
		internal void WriteIntraRequestXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			if(null != this.transferInfo)
				this.transferInfo.WriteTransferXml(tw, "XFERINFO");

			tw.WriteEndElement(); // "IntraRequest"
		}
	}
}
