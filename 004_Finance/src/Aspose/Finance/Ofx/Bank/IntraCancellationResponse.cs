using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.4</para>
	/// <para>Intrabank Transfer Cancellation Response</para>
	/// </summary>
	public class IntraCancellationResponse : AbstractIntraResponse
	{
		public IntraCancellationResponse()
		{ }

		/// <summary>
		/// Only SRVRTID is read; other children are skipped, and a repeat overwrites.
		/// </summary>
		internal IntraCancellationResponse(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.LocalName.Equals("SRVRTID"))
					this.serverId = child.InnerText;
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

		/// <summary>
		/// Output holds at most the SRVRTID child, so anything else in the input is lost on a round
		/// trip.
		/// </summary>
		internal void WriteIntraCancellationResponseXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			if(null != this.serverId)
				tw.WriteElementString("SRVRTID", this.serverId);

			tw.WriteEndElement(); // "IntraCancellationResponse"
		}
	}
}
