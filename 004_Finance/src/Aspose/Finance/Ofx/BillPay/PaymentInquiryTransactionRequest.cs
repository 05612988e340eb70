/*
 * Wraps one payment inquiry request in a transaction element. The base class handles the shared
 * transaction fields, and this class adds an optional extension and the inquiry itself. Reading
 * and writing both go through the base first and then these two children, in that order.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentInquiryTransaction request.
	/// </summary>
	public class PaymentInquiryTransactionRequest : AbstractTransactionRequest
	{
		private OfxExtensionType ofxExtension;
		private PaymentInquiryRequest paymentInquiryRequest;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentInquiryTransactionRequest()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentInquiryTransactionRequest (XmlNode node) : base (node)
		{

			// Runs after the base constructor has read the node. Children this loop does not
			// recognize, including those the base handled, are skipped here.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579079))) this.ofxExtension = new OfxExtensionType (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589095))) this.paymentInquiryRequest = new PaymentInquiryRequest (xmlNode);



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
		/// Gets or sets the PaymentInquiryRequest.
		/// </summary>
		public PaymentInquiryRequest PaymentInquiryRequest
		{
			get { return this.paymentInquiryRequest; }
			set { this.paymentInquiryRequest = value; }
		}


		internal void WritePaymentInquiryTransactionRequest (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// Base fields are written first, so they come before the extension and the inquiry
			// inside the element.
			this.WriteXml (writer);


			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension (writer, StringTable2.GetString(1901579079));

			// A transaction with no inquiry is still written. It then contains only base fields
			// and any extension.
			if (this.paymentInquiryRequest != null)
				this.paymentInquiryRequest.WritePaymentInquiryRequest (writer, StringTable2.GetString(1901589095));




			writer.WriteEndElement ();

		}

	}
}
