/*
 * Holds the payment details and processing status returned for a PaymentMod request. The base
 * class supplies the server identifier through WriteServerId. The node constructor reads the two
 * children here after the base constructor runs.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentMod response.
	/// </summary>
	public class PaymentModResponse : AbstractPaymentResponse
	{
		private PaymentInfo paymentInfo;
		private PaymentProcessingStatus paymentProcessingStatus;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentModResponse()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentModResponse (XmlNode node) : base (node)
		{

			// Children are matched by LocalName. An unrecognized status code inside the status
			// child throws from PaymentProcessingStatus and stops this constructor.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901588997))) this.paymentInfo = new PaymentInfo (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589111))) this.paymentProcessingStatus = new PaymentProcessingStatus (xmlNode);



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

		/// <summary>
		/// Gets or sets the PaymentProcessingStatus.
		/// </summary>
		public PaymentProcessingStatus PaymentProcessingStatus
		{
			get { return this.paymentProcessingStatus; }
			set { this.paymentProcessingStatus = value; }
		}


		internal void WritePaymentModResponse (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// Written first, so the server identifier precedes the payment info and the status
			// inside the element.
			this.WriteServerId (writer);


			if (this.paymentInfo != null)
				this.paymentInfo.WritePaymentInfo (writer, StringTable2.GetString(1901588997));

			if (this.paymentProcessingStatus != null)
				this.paymentProcessingStatus.WritePaymentProcessingStatus (writer, StringTable2.GetString(1901589111));




			writer.WriteEndElement ();

		}

	}
}
