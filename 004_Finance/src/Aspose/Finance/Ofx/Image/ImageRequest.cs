using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Image
{
	/// <summary>
	/// Represents Image Request of image OFX transaction.
	/// </summary>
	public class ImageRequest
	{
		/// <summary>
		/// Represents constructor of ImageRequest Class.
		/// </summary>
		public ImageRequest()
		{
		}

		/// <summary>
		/// Represents overloaded constructor of ImageRequest Class.
		/// </summary>
		/// <param name="n"> Instance of XMLNode</param>
		internal ImageRequest(XmlNode n)
		{
			// The reference is kept as raw text, and only the last matching child counts.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901585627)))
					this.imageRef = child.InnerText;
			}
		}
		/// <summary>
		/// Represents the property to Gets or Sets ImageReference.
		/// </summary>
		/// <value>Instance of ImageReference</value>
		public string ImageRef
		{
			get
			{
				return imageRef;
			}
			set
			{
				imageRef = value;
			}
		}
		/// <summary>
		/// With a null reference the element is written empty.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (this.imageRef != null)
				xtw.WriteElementString(StringTable2.fmp(1901585627), this.imageRef);
			xtw.WriteEndElement();
		}

		private string imageRef;
	}
}
