/*
 * Wraps one payment inquiry response in a transaction element. The base class reads and writes the
 * shared transaction fields, and this class adds an optional extension and the inquiry response.
 * Output order is always base fields, extension, then inquiry response. Null parts are left out.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentInquiryTransaction response.
	/// </summary>
	public class PaymentInquiryTransactionResponse : AbstractTransactionResponse
	{
		private OfxExtensionType ofxExtension;
		private PaymentInquiryResponse paymentInquiryResponse;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentInquiryTransactionResponse()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentInquiryTransactionResponse (XmlNode node) : base (node)
		{

			// Runs after the base constructor. Only the extension and inquiry response children
			// are matched by LocalName. A repeated child overwrites the earlier one.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579079))) this.ofxExtension = new OfxExtensionType (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589012))) this.paymentInquiryResponse = new PaymentInquiryResponse (xmlNode);



			}

		}

		/// <summary>
		/// Gets or sets the OfxExtension.
		/// </summary>
		public OfxExtensionType OfxExtension
		{
			get { return this.ofxExtension; }
			set { this.ofxExtension = value; }
		}

		/// <summary>
		/// Gets or sets the PaymentInquiryResponse.
		/// </summary>
		public PaymentInquiryResponse PaymentInquiryResponse
		{
			get { return this.paymentInquiryResponse; }
			set { this.paymentInquiryResponse = value; }
		}


		internal void WritePaymentInquiryTransactionResponse (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// Writing the base fields first keeps them ahead of this class's children in the
			// element.
			this.WriteXml (writer);


			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension (writer, StringTable2.GetString(1901579079));

			// The inquiry response writes its identifier, status and check number inside the tag
			// passed here.
			if (this.paymentInquiryResponse != null)
				this.paymentInquiryResponse.WritePaymentInquiryResponse (writer, StringTable2.GetString(1901589012));




			writer.WriteEndElement ();

		}

	}
}
