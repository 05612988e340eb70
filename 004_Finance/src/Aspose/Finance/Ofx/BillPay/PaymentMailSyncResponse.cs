/*
 * Represents a payment mail synchronization response: the base sync fields, an optional extension
 * and a list of payment mail transaction responses. The node constructor lets the base read its
 * fields, then picks out the extension and appends every transaction child in document order.
 * WritePaymentMailSyncResponse writes base fields, the extension and each transaction in that
 * order.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System.Collections.Generic;
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentMailSync response.
	/// </summary>
	public class PaymentMailSyncResponse : AbstractSyncResponse
	{
		private OfxExtensionType ofxExtension;
		/// <summary>
		/// Created by the PaymentMailTransactionResponses getter on first access. It stays null if
		/// never accessed, which lets writing skip the loop.
		/// </summary>
		private System.Collections.Generic.List<PaymentMailTransactionResponse> paymentMailTransactionResponses;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentMailSyncResponse()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentMailSyncResponse (XmlNode node) : base (node)
		{

			// Children are matched by LocalName, and unknown ones are skipped. A repeated
			// extension overwrites the earlier one, while transactions accumulate.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579079))) this.ofxExtension = new OfxExtensionType (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589028)))
					this.PaymentMailTransactionResponses.Add(new PaymentMailTransactionResponse (xmlNode));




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
		/// Gets or sets the list of PaymentMailTransactionResponse.
		/// </summary>
		public System.Collections.Generic.List<PaymentMailTransactionResponse> PaymentMailTransactionResponses
		{
			get
			{
				// The getter never returns null. A null field is replaced by a fresh empty list.
				if (this.paymentMailTransactionResponses == null)
                    this.paymentMailTransactionResponses = new System.Collections.Generic.List<PaymentMailTransactionResponse>();
				
				return this.paymentMailTransactionResponses;
			}

			set { this.paymentMailTransactionResponses = value; }
		}


		internal void WritePaymentMailSyncResponse (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			this.WriteXml (writer);


			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension (writer, StringTable2.GetString(1901579079));


			// Checks the field instead of the getter to avoid creating a list during writing.
			// Nothing is written for a null or empty list.
			if (this.paymentMailTransactionResponses != null
                &&
                this.paymentMailTransactionResponses.Count > 0)
			{

				foreach (PaymentMailTransactionResponse each in this.paymentMailTransactionResponses)

					each.WritePaymentMailTransactionResponse (writer, StringTable2.GetString(1901589028));

			}



			writer.WriteEndElement ();

		}

	}
}
