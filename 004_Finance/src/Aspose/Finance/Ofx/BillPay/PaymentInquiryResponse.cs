/*
 * Represents the answer to a payment inquiry: a server identifier, a processing status and a check
 * number. The node constructor copies the text children into strings and hands the status child to
 * PaymentProcessingStatus to parse. WritePaymentInquiryResponse writes the non-null parts back in
 * a fixed order: identifier, status, check number.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentInquiry response.
	/// </summary>
	public class PaymentInquiryResponse
	{
		private string serverId;
		/// <summary>
		/// Null unless a status child was read or a value was assigned. When null, no status
		/// element is written.
		/// </summary>
		private PaymentProcessingStatus paymentProcessingStatus;
		private string checkNumber;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentInquiryResponse()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentInquiryResponse (XmlNode node)
		{

			// Matching is by LocalName, and unknown children are ignored. A status child with an
			// unrecognized code makes the Enum.Parse call inside PaymentProcessingStatus throw,
			// which aborts this constructor as well.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901578589))) this.serverId = xmlNode.InnerText;

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589111))) this.paymentProcessingStatus = new PaymentProcessingStatus (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901578946))) this.checkNumber = xmlNode.InnerText;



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
		/// Gets or sets the PaymentProcessingStatus.
		/// </summary>
		public PaymentProcessingStatus PaymentProcessingStatus
		{
			get { return this.paymentProcessingStatus; }
			set { this.paymentProcessingStatus = value; }
		}

		/// <summary>
		/// Gets or sets the CheckNumber.
		/// </summary>
		public string CheckNumber
		{
			get { return this.checkNumber; }
			set { this.checkNumber = value; }
		}


		internal void WritePaymentInquiryResponse (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			if (this.serverId != null)
				writer.WriteElementString (StringTable2.GetString(1901578589), this.serverId);

			// The status object writes its own child elements inside the tag passed here.
			if (this.paymentProcessingStatus != null)
				this.paymentProcessingStatus.WritePaymentProcessingStatus (writer, StringTable2.GetString(1901589111));

			if (this.checkNumber != null)
				writer.WriteElementString (StringTable2.GetString(1901578946), this.checkNumber);




			writer.WriteEndElement ();

		}

	}
}
