/*
 * Reads and writes a payee synchronization response as one XML element. The node constructor first
 * lets the base class read the shared sync fields, then collects an optional extension block and
 * any number of payee transaction responses from the child elements. WritePayeeSync writes the
 * same parts in a fixed order: base fields, then the extension, then each transaction. Reading and
 * writing use the same element names.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System.Collections.Generic;
using System;
using System.Xml;

	/// <summary>
	/// Represents PayeeSync response.
	/// </summary>
	public class PayeeSyncResponse : AbstractSyncResponse
	{
		private OfxExtensionType ofxExtension;
		/// <summary>
		/// Created by the PayeeTransactionResponses getter on first access. It stays null on an
		/// object whose list is never touched, and WritePayeeSync relies on that to skip the loop.
		/// </summary>
		private System.Collections.Generic.List<PayeeTransactionResponse> payeeTransactionResponses;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PayeeSyncResponse()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PayeeSyncResponse (XmlNode node) : base (node)
		{

			// Children are matched by LocalName, so a namespace prefix makes no difference.
			// Unmatched children are ignored. A repeated extension element overwrites the earlier
			// one. Each transaction element is appended in document order.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579079))) this.ofxExtension = new OfxExtensionType (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589309))) 
                    this.PayeeTransactionResponses.Add(new PayeeTransactionResponse (xmlNode));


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
		/// Gets or sets the list of PayeeTransactionResponse.
		/// </summary>
		public System.Collections.Generic.List<PayeeTransactionResponse> PayeeTransactionResponses
		{
			get
			{
				// The getter never returns null. A null field, whether never set or set to null
				// through the setter, is replaced by a new empty list.
				if (this.payeeTransactionResponses == null)
                    this.payeeTransactionResponses = new System.Collections.Generic.List<PayeeTransactionResponse>();

				return this.payeeTransactionResponses;
			}

			set { this.payeeTransactionResponses = value; }
		}


		internal void WritePayeeSync (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			this.WriteXml (writer);


			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension (writer, StringTable2.GetString(1901579079));


			// Reads the field rather than the property, so writing never creates a list. A null or
			// empty list writes no transaction elements.
			if (this.payeeTransactionResponses != null
                &&
                this.payeeTransactionResponses.Count > 0)
			{

				foreach (PayeeTransactionResponse each in this.payeeTransactionResponses)

					each.WritePayeeTransactionResponse (writer, StringTable2.GetString(1901589309));

			}



			writer.WriteEndElement ();

		}

	}
}
