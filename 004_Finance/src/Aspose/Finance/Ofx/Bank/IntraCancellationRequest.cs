/*
 * Carries the server transaction ID of an intrabank transfer to cancel, read from and written back
 * to the SRVRTID child.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.3</para>
	/// <para>Intrabank Transfer Cancellation Request</para>
	/// </summary>
	public class IntraCancellationRequest : AbstractIntraRequest
	{
		public IntraCancellationRequest()
		{ }

		/// <summary>
		/// Other children are ignored, and a repeated SRVRTID keeps the last one.
		/// </summary>
		internal IntraCancellationRequest(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.LocalName.Equals("SRVRTID"))
					this.serverId = child.InnerText;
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

		internal void WriteIntraCancellationRequestXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			// When serverId is null the element is written empty, with no SRVRTID child.
			if(null != this.serverId)
				tw.WriteElementString("SRVRTID", this.serverId);

			tw.WriteEndElement(); // "IntraCancellationRequest"
		}
	}
}
