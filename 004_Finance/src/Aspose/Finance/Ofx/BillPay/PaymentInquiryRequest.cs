/*
 * Holds the server identifier for a payment inquiry request and reads or writes it as the
 * element's only child.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentInquiry request.
	/// </summary>
	public class PaymentInquiryRequest
	{
		private string serverId;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentInquiryRequest()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentInquiryRequest (XmlNode node)
		{

			// Only the server identifier child is read. Other children are ignored, and a repeated
			// identifier overwrites the earlier value.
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


		internal void WritePaymentInquiryRequest (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// When the identifier is null, the wrapper element is written with no child.
			if (this.serverId != null)
				writer.WriteElementString (StringTable2.GetString(1901578589), this.serverId);


			writer.WriteEndElement ();

		}

	}
}
