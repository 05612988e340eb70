using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Email
{
	/// <summary>
	/// Represents Get Mime Transaction Response of an structured EMAIL OFX transaction.
	/// </summary>
	public class GetMimeTransactionResponse : AbstractTransactionResponse
	{
		/// <summary>
		/// Represents constructor of GetMimeTransactionResponse Class.
		/// </summary>
		public GetMimeTransactionResponse()
		{
		}

		/// <summary>
		/// Represents overloaded constructor of GetMimeTransactionResponse Class.
		/// </summary>
		/// <param name="n">Instance of XML Node</param>
		internal GetMimeTransactionResponse(XmlNode n) : base (n)
		{
			// Children whose name matches neither element are skipped, and a repeated element
			// overwrites the earlier one, so only the last of each kind is kept.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901579079)))
					this.ofxExtension = new OfxExtensionType(child);
				else if (child.LocalName.Equals(StringTable2.fmp(1901586110)))
					this.getMimeResponse = new GetMimeResponse(child);
			}
		}


		/// <summary>
		/// Represents the property to Get or Set the struct response OFX.
		/// </summary>
		/// <value>The OFX extension type.</value>
		public OfxExtensionType OfxExtension
		{
			get
			{
				return ofxExtension;
			}
			set
			{
				ofxExtension = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the EMAIL response Mime OFX.
		/// </summary>
		/// <value>The GetMime Response.</value>
		public GetMimeResponse GetMimeResponse
		{
			get
			{
				return getMimeResponse;
			}
			set
			{
				getMimeResponse = value;
			}
		}

		/// <summary>
		/// The base fields go first through WriteXml, then the extension, then the response. Keep
		/// this order so that parsing this output gives back the same object.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			WriteXml(xtw);
			// Null members write no element at all, so an empty instance still writes a valid
			// start and end tag.
			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
			if (this.getMimeResponse != null)
				this.getMimeResponse.WriteMimeResponseXml(xtw, StringTable2.fmp(1901586110));
			xtw.WriteEndElement();
		}

		private OfxExtensionType ofxExtension;
		private GetMimeResponse getMimeResponse;
	}
}
