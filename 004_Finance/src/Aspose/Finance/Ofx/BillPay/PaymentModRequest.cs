/*
 * Carries a server identifier and a full PaymentInfo for a PaymentMod request. Both are read from
 * and written to optional child elements.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentMod request.
	/// </summary>
	public class PaymentModRequest : AbstractPaymentRequest
	{
		private string serverId;
		private PaymentInfo paymentInfo;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentModRequest()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentModRequest (XmlNode node)
		{

			// Only these two children are read. Others are ignored, and a repeated child
			// overwrites the earlier value.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901578589))) this.serverId = xmlNode.InnerText;

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901588997))) this.paymentInfo = new PaymentInfo (xmlNode);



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

		/// <summary>
		/// Gets or sets the PaymentInfo.
		/// </summary>
		public PaymentInfo PaymentInfo
		{
			get { return this.paymentInfo; }
			set { this.paymentInfo = value; }
		}


		internal void WritePaymentModRequest (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// The identifier is written first, then the payment details. Either one is omitted
			// when null.
			if (this.serverId != null)
				writer.WriteElementString (StringTable2.GetString(1901578589), this.serverId);

			if (this.paymentInfo != null)
				this.paymentInfo.WritePaymentInfo (writer, StringTable2.GetString(1901588997));




			writer.WriteEndElement ();

		}

	}
}
