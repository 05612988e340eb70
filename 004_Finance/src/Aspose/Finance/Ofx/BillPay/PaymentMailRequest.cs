/*
 * Bundles a mail message, a server identifier and payment details for a payment mail request.
 * Reading fills each part from its matching child element. Writing emits the mail, the identifier
 * and the payment info in that order and omits any part that is null. Mail and payment details are
 * serialized by Mail.SerializeMail and PaymentInfo.WritePaymentInfo.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentMail request.
	/// </summary>
	public class PaymentMailRequest
	{
		private Mail mail;
		private string serverId;
		private PaymentInfo paymentInfo;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentMailRequest()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentMailRequest (XmlNode node)
		{

			// Children may appear in any order in the input. A repeated child overwrites the
			// earlier value, and unknown children are skipped.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579196))) this.mail = new Mail (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901578589))) this.serverId = xmlNode.InnerText;

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901588997))) this.paymentInfo = new PaymentInfo (xmlNode);



			}

		}

		/// <summary>
		/// Gets or sets the Mail.
		/// </summary>
		public Mail Mail
		{
			get { return this.mail; }
			set { this.mail = value; }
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


		internal void WritePaymentMailRequest (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// Output order is fixed here as mail, identifier, payment info, independent of the
			// order in which they were read.
			if (this.mail != null)
				this.mail.SerializeMail (writer, StringTable2.GetString(1901579196));

			if (this.serverId != null)
				writer.WriteElementString (StringTable2.GetString(1901578589), this.serverId);

			if (this.paymentInfo != null)
				this.paymentInfo.WritePaymentInfo (writer, StringTable2.GetString(1901588997));




			writer.WriteEndElement ();

		}

	}
}
