/*
 * Carries a single server identifier for a payment cancel request, read from and written to one
 * child element.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentCancel request.
	/// </summary>
	public class PaymentCancelRequest : AbstractPaymentRequest
	{
		private string serverId;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentCancelRequest()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentCancelRequest (XmlNode node)
		{

			// Only the server identifier child is read. Other children are ignored, and if the
			// identifier appears twice, the last value wins.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901578589))) this.serverId = xmlNode.InnerText;


			}

		}

		/// <summary>
		/// Gets or sets the ServerId.
		/// </summary>
		public string ServerId
		{
			get { return this.serverId; }
			set { this.serverId = value; }
		}


		internal void WritePaymentCancelRequest (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// A null identifier is left out, producing an empty wrapper element. An empty string
			// still writes an empty child.
			if (this.serverId != null)
				writer.WriteElementString (StringTable2.GetString(1901578589), this.serverId);


			writer.WriteEndElement ();

		}

	}
}
