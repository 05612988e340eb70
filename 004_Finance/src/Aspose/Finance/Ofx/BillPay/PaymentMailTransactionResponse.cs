/*
 * Wraps one PaymentMailResponse in a transaction element. The base class handles the shared
 * transaction fields on both reading and writing, and this class adds an optional extension and
 * the mail response. PaymentMailSyncResponse creates and writes lists of these objects.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentMailTransaction response.
	/// </summary>
	public class PaymentMailTransactionResponse : AbstractTransactionResponse
	{
		private OfxExtensionType ofxExtension;
		private PaymentMailResponse paymentMailResponse;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentMailTransactionResponse()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentMailTransactionResponse (XmlNode node) : base (node)
		{

			// Runs after the base constructor. Children other than the extension and the mail
			// response are skipped. A later duplicate overwrites an earlier one.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579079))) this.ofxExtension = new OfxExtensionType (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901588937))) this.paymentMailResponse = new PaymentMailResponse (xmlNode);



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
		/// Gets or sets the PaymentMailResponse.
		/// </summary>
		public PaymentMailResponse PaymentMailResponse
		{
			get { return this.paymentMailResponse; }
			set { this.paymentMailResponse = value; }
		}


		internal void WritePaymentMailTransactionResponse (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// Base fields are written first, ahead of the extension and the mail response.
			this.WriteXml (writer);


			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension (writer, StringTable2.GetString(1901579079));

			// A null mail response leaves the element with only base fields and any extension.
			if (this.paymentMailResponse != null)
				this.paymentMailResponse.WritePaymentMailResponse (writer, StringTable2.GetString(1901588937));




			writer.WriteEndElement ();

		}

	}
}
