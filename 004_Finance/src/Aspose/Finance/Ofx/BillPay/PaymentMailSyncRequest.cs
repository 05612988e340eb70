/*
 * Represents a payment mail synchronization request: the base sync fields, two boolean flags, an
 * optional extension and a list of payment mail transaction requests. The node constructor parses
 * the flags with InvariantFormatter.ParseBoolean and appends each transaction child to the lazily
 * created list. WritePaymentMailSyncRequest writes base fields, both flags, the extension and the
 * transactions, in that order.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System.Collections.Generic;
using System;
using System.Xml;

	/// <summary>
	/// Represents PaymentMailSync request.
	/// </summary>
	public class PaymentMailSyncRequest : AbstractSyncRequest
	{
		/// <summary>
		/// Defaults to false when no matching child is present, because the constructor assigns it
		/// only when one appears.
		/// </summary>
		private bool includeImages;
		/// <summary>
		/// Like includeImages, it stays false unless a matching child sets it.
		/// </summary>
		private bool useHtml;
		private OfxExtensionType ofxExtension;
		/// <summary>
		/// Null until the PaymentMailTransactionRequests getter runs. WritePaymentMailSyncRequest
		/// checks this field directly.
		/// </summary>
		private System.Collections.Generic.List<PaymentMailTransactionRequest> paymentMailTransactionRequests;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentMailSyncRequest()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentMailSyncRequest (XmlNode node) : base (node)
		{

			// Runs after the base constructor. Flag and extension children overwrite earlier
			// values if repeated. Each transaction child is appended in document order.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				// Flag text is converted with InvariantFormatter.ParseBoolean, and
				// WritePaymentMailSyncRequest converts back with
				// InvariantFormatter.ToInvariantString.
				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579177))) this.includeImages = InvariantFormatter.ParseBoolean (xmlNode.InnerText);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579097))) this.useHtml = InvariantFormatter.ParseBoolean (xmlNode.InnerText);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579079))) this.ofxExtension = new OfxExtensionType (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589043)))
					this.PaymentMailTransactionRequests.Add(new PaymentMailTransactionRequest (xmlNode));




			}

		}

		/// <summary>
		/// Gets or sets the IncludeImages.
		/// </summary>
		public bool IncludeImages
		{
			get { return this.includeImages; }
			set { this.includeImages = value; }
		}

		/// <summary>
		/// Gets or sets the UseHtml.
		/// </summary>
		public bool UseHtml
		{
			get { return this.useHtml; }
			set { this.useHtml = value; }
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
		/// Gets or sets the list of PaymentMailTransactionRequest.
		/// </summary>
		public System.Collections.Generic.List<PaymentMailTransactionRequest> PaymentMailTransactionRequests
		{
			get
			{
				// The getter never returns null. A null field is replaced by a new empty list,
				// including after the setter is given null.
				if (this.paymentMailTransactionRequests == null)
                    this.paymentMailTransactionRequests = new System.Collections.Generic.List<PaymentMailTransactionRequest>();
				
				return this.paymentMailTransactionRequests;
			}

			set { this.paymentMailTransactionRequests = value; }
		}


		internal void WritePaymentMailSyncRequest (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			this.WriteXml (writer);


			// Both flags are always written, even when false, so every written request carries
			// them. The extension and transactions are written only when present.
			writer.WriteElementString (StringTable2.GetString(1901579177), InvariantFormatter.ToInvariantString (this.includeImages));

			writer.WriteElementString (StringTable2.GetString(1901579097), InvariantFormatter.ToInvariantString (this.useHtml));

			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension (writer, StringTable2.GetString(1901579079));


			// Reads the field rather than the getter, so writing never allocates a list. A null or
			// empty list adds no transaction elements.
			if (this.paymentMailTransactionRequests != null
                &&
                this.paymentMailTransactionRequests.Count > 0)
			{

				foreach (PaymentMailTransactionRequest each in this.paymentMailTransactionRequests)

					each.WritePaymentMailTransactionRequest (writer, StringTable2.GetString(1901589043));

			}



			writer.WriteEndElement ();

		}

	}
}
