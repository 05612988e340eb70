/*
 * Holds a payment's processing status code and date. The code is converted between its
 * PaymentProcessStatusEnum value and the element text by member name.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentProcessingStatus class.
	/// </summary>
	public class PaymentProcessingStatus
	{
		private string paymentProcessDate;
		/// <summary>
		/// Starts as WILLPROCESSON, so an object built without a status child keeps that value and
		/// writes it.
		/// </summary>
		private PaymentProcessStatusEnum paymentProcessStatusCode = PaymentProcessStatusEnum.WILLPROCESSON;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentProcessingStatus()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentProcessingStatus (XmlNode node)
		{

			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				// Enum.Parse is case-sensitive here and throws ArgumentException for text that is
				// neither a member name nor a number, so an unexpected code aborts the whole
				// constructor. Numeric text is accepted and cast to the enum.
				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901588985))) this.paymentProcessStatusCode = (PaymentProcessStatusEnum) Enum.Parse (typeof (PaymentProcessStatusEnum), xmlNode.InnerText);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901588968))) this.paymentProcessDate = xmlNode.InnerText;



			}

		}

		/// <summary>
		/// Gets or sets the PaymentProcessStatusCode.
		/// </summary>
		public PaymentProcessStatusEnum PaymentProcessStatusCode
		{
			get { return this.paymentProcessStatusCode; }
			set { this.paymentProcessStatusCode = value; }
		}

		/// <summary>
		/// Gets or sets the PaymentProcessDate.
		/// </summary>
		public string PaymentProcessDate
		{
			get { return this.paymentProcessDate; }
			set { this.paymentProcessDate = value; }
		}


		internal void WritePaymentProcessingStatus (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// The status code is always written, as the member name returned by Enum.GetName.
			writer.WriteElementString (StringTable2.GetString(1901588985), Enum.GetName (typeof (PaymentProcessStatusEnum), this.paymentProcessStatusCode));

			// The date is raw text and is written only when not null.
			if (this.paymentProcessDate != null)
				writer.WriteElementString (StringTable2.GetString(1901588968), this.paymentProcessDate);




			writer.WriteEndElement ();

		}

	}
}
