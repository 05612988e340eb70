/*
 * Wraps one PaymentMailRequest in a transaction element. The base class reads and writes the
 * shared transaction fields, and this class adds an optional extension and the mail request.
 * Output order is base fields, extension, then mail request. Null parts are left out.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentMailTransaction request.
	/// </summary>
	public class PaymentMailTransactionRequest : AbstractTransactionRequest
	{
		private OfxExtensionType ofxExtension;
		private PaymentMailRequest paymentMailRequest;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentMailTransactionRequest()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentMailTransactionRequest (XmlNode node) : base (node)
		{

			// Runs after the base constructor. Only the extension and mail request children are
			// read here. A repeated child replaces the earlier one.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579079))) this.ofxExtension = new OfxExtensionType (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901588953))) this.paymentMailRequest = new PaymentMailRequest (xmlNode);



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
		/// Gets or sets the PaymentMailRequest.
		/// </summary>
		public PaymentMailRequest PaymentMailRequest
		{
			get { return this.paymentMailRequest; }
			set { this.paymentMailRequest = value; }
		}


		internal void WritePaymentMailTransactionRequest (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// Base fields are written before this class's children so they lead inside the
			// element.
			this.WriteXml (writer);


			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension (writer, StringTable2.GetString(1901579079));

			// The mail request writes its mail, identifier and payment info inside the tag passed
			// here.
			if (this.paymentMailRequest != null)
				this.paymentMailRequest.WritePaymentMailRequest (writer, StringTable2.GetString(1901588953));




			writer.WriteEndElement ();

		}

	}
}
