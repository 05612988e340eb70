/*
 * Holds one payee transaction request. Its body is one of three concrete classes, PayeeRequest,
 * PayeeModRequest or PayeeDeleteRequest, stored in a single field typed as their common base
 * AbstractPayeeRequest. Parsing maps each of three child element names to one of these classes,
 * and writing maps each class back to the same name. Base transaction fields are handled by the
 * base class in both directions before this class's own children.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System;
using System.Xml;

	/// <summary>
	/// Represents PayeeTransaction request.
	/// </summary>
	public class PayeeTransactionRequest : AbstractTransactionRequest
	{
		private OfxExtensionType ofxExtension;
		private AbstractPayeeRequest request;
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PayeeTransactionRequest()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PayeeTransactionRequest (XmlNode node) : base (node)
		{

			// Runs after the base constructor has read the node. All three request branches assign
			// the same field, so if several request elements are present, the last one read wins.
			foreach (XmlNode xmlNode in node.ChildNodes)
			{

				if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579079))) this.ofxExtension = new OfxExtensionType (xmlNode);

				
				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589292)))
					this.request = new PayeeRequest (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589210)))
					this.request = new PayeeModRequest (xmlNode);

				else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901589197)))
					this.request = new PayeeDeleteRequest (xmlNode);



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
		/// Gets or sets the Request.
		/// </summary>
		public AbstractPayeeRequest Request
		{
			get { return this.request; }
			set { this.request = value; }
		}


		internal void WritePayeeTransactionRequest (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// Base-class fields are written first, so they come before the extension and the
			// request inside the element.
			this.WriteXml (writer);


			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension (writer, StringTable2.GetString(1901579079));



			// The runtime type of the request chooses both the write method and the element name.
			// A request of any other AbstractPayeeRequest subclass gets no element, and the
			// transaction is written with only its base fields and extension.
			if (this.request != null)
			{
				if (this.request is PayeeRequest)
					(this.request as PayeeRequest).WritePayeeRequest (writer, StringTable2.GetString(1901589292));

				else if (this.request is PayeeModRequest)
					(this.request as PayeeModRequest).WritePayeeModRequest (writer, StringTable2.GetString(1901589210));

				else if (this.request is PayeeDeleteRequest)
					(this.request as PayeeDeleteRequest).WritePayeeDeleteRequest (writer, StringTable2.GetString(1901589197));



			}


			writer.WriteEndElement ();

		}

	}
}
