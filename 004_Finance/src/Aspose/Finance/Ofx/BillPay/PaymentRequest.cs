/*
 * Wraps a single PaymentInfo for a payment request, reading it from the matching child element and
 * writing it back under the same name.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents Payment request.
	/// </summary>
	public class PaymentRequest : AbstractPaymentRequest
	{
		private PaymentInfo paymentInfo;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentRequest()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentRequest (XmlNode node)
		{

			// Other children are ignored. If the payment info element appears twice, the last one
			// wins.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901588997))) this.paymentInfo = new PaymentInfo (xmlNode);



			}

		}

		/// <summary>
		/// Gets or sets the PaymentInfo.
		/// </summary>
		public PaymentInfo PaymentInfo
		{
			get { return this.paymentInfo; }
			set { this.paymentInfo = value; }
		}


		internal void WritePaymentRequest (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);



			// When no payment info is set, the element is written empty.
			if (this.paymentInfo != null)
				this.paymentInfo.WritePaymentInfo (writer, StringTable2.GetString(1901588997));




			writer.WriteEndElement ();

		}

	}
}
