/*
 * Holds one payee transaction response. Its body is a PayeeResponse, PayeeModResponse or
 * PayeeDeleteResponse, stored in a field typed as AbstractPayeeResponse. The node constructor
 * picks the concrete class from the child element's name. WritePayeeTransactionResponse picks the
 * element name and write method from the object's runtime type. PayeeSyncResponse builds and
 * writes lists of these objects.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	///  Represents PayeeTransactionResponse response.
	/// </summary>
	public class PayeeTransactionResponse : AbstractTransactionResponse
	{
		private OfxExtensionType ofxExtension;
		/// <summary>
		/// Only one response body is kept. Its concrete type decides which element is written for
		/// it.
		/// </summary>
		private AbstractPayeeResponse payeeResponse;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PayeeTransactionResponse()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PayeeTransactionResponse (XmlNode node) : base (node)
		{

			// Runs after the base constructor. Children are matched by LocalName, and unknown ones
			// are skipped. Every response branch overwrites the same field, so the last matching
			// child in document order is kept.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579079))) this.ofxExtension = new OfxExtensionType (xmlNode);

				
				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589244)))
					this.payeeResponse = new PayeeResponse (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589226)))
					this.payeeResponse = new PayeeModResponse (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589149)))
					this.payeeResponse = new PayeeDeleteResponse (xmlNode);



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
		/// Gets or sets the Response.
		/// </summary>
		public AbstractPayeeResponse Response
		{
			get { return this.payeeResponse; }
			set { this.payeeResponse = value; }
		}


		internal void WritePayeeTransactionResponse (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// Base transaction fields come first inside the element, ahead of the extension and
			// the response body.
			this.WriteXml (writer);


			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension (writer, StringTable2.GetString(1901579079));



			// A null response writes nothing here. A response whose type matches none of the three
			// is-checks is also skipped.
			if (this.payeeResponse != null)
			{
				if (this.payeeResponse is PayeeResponse)
					(this.payeeResponse as PayeeResponse).WritePayeeResponse (writer, StringTable2.GetString(1901589244));

				else if (this.payeeResponse is PayeeModResponse)
					(this.payeeResponse as PayeeModResponse).WritePayeeModResponse (writer, StringTable2.GetString(1901589226));

				else if (this.payeeResponse is PayeeDeleteResponse)
					(this.payeeResponse as PayeeDeleteResponse).WritePayeeDeleteResponse (writer, StringTable2.GetString(1901589149));



			}


			writer.WriteEndElement ();

		}

	}
}
