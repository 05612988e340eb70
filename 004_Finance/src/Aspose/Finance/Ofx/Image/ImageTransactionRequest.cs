using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Image
{
	/// <summary>
	/// Represent Request of image OFX transaction.
	/// </summary>
	public class ImageTransactionRequest : AbstractTransactionRequest
	{
		/// <summary>
		/// Represents constructor of ImageTransactionRequest Class. 
		/// </summary>
		public ImageTransactionRequest()
		{
		}
		/// <summary>
		/// Represents overloaded constructor of ImageTransactionRequest Class.
		/// </summary>
		/// <param name="n"> Instance of XmlNode</param>
		internal ImageTransactionRequest(XmlNode n) : base(n)
		{
			// Only the last extension and the last image request found are kept. Other children
			// are skipped.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901579079)))
					this.ofxExtension = new OfxExtensionType(child);
				else if (child.LocalName.Equals(StringTable2.fmp(1901585608)))
					this.imageRequest = new ImageRequest(child);
			}
		}
		/// <summary>
		/// Represents the Property to Gets or Sets the OfxExtension.
		/// </summary>
		/// <value>Instance of OfxExtensionType</value>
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
		/// Represents the Property to Gets or Sets ImageRequest.
		/// </summary>
		/// <value>Instance of ImageRequest</value>
		public ImageRequest ImageRequest
		{
			get
			{
				return imageRequest;
			}
			set
			{
				imageRequest = value;
			}
		}
		/// <summary>
		/// The base fields go first, then the optional extension, then the optional image request.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			WriteXml(xtw);
			if (this.ofxExtension != null)
				this.ofxExtension.SerializeExtension(xtw, StringTable2.fmp(1901579079));
			if (this.imageRequest != null)
				this.imageRequest.WriteElement(xtw, StringTable2.fmp(1901585608));
			xtw.WriteEndElement();
		}
		private OfxExtensionType ofxExtension;
		private ImageRequest imageRequest;
	}
}
