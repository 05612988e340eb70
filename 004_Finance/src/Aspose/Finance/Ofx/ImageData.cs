using System;
using System.Xml;
namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// Represents Image Data of OFX.
	/// </summary>
	public class ImageData
	{
		/// <summary>
		/// Represents constructor of ImageData Class.
		/// </summary>
		public ImageData()
		{
		}

		/// <summary>
		/// Represents overloaded constructor of ImageData Class.
		/// </summary>
		/// <param name="n">Instance of XMLNode</param>
		internal ImageData(XmlNode n)
		{
			// Enum.Parse throws ArgumentException on text that matches no member name, so one bad
			// value aborts the whole parse. The match is case-sensitive.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901585654)))
					this.imageType = (ImageTypeEnum)Enum.Parse(typeof(ImageTypeEnum), child.InnerText);
				else if (child.LocalName.Equals(StringTable2.fmp(1901585627)))
					this.imageRef = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901585638)))
					this.imageRefType = (ImageRefTypeEnum)Enum.Parse(typeof(ImageRefTypeEnum), child.InnerText);
				else if (child.LocalName.Equals(StringTable2.fmp(1901585563)))
					this.imageDelay = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901585546)))
					this.imageAvailDate = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901585599)))
					this.imageTtl = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901585580)))
				{
					// Check support is flagged as present so that writing can tell an element that
					// was read from the enum default.
					this.checkSupport = (CheckSupportEnum)Enum.Parse(typeof(CheckSupportEnum), child.InnerText);
					this.checkSupportDefined = true;
				}
			}
		}
		/// <summary>
		/// Represents the property to Gets or Sets ImageType.
		/// </summary>
		/// <value>Instance of ImageTypeEnum</value>
		public ImageTypeEnum ImageType
		{
			get
			{
				return imageType;
			}
			set
			{
				imageType = value;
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
		/// Represents the property to Gets or Sets ImageReferenceType.
		/// </summary>
		/// <value>Instance of ImageReferenceType</value>
		public ImageRefTypeEnum ImageRefType
		{
			get
			{
				return imageRefType;
			}
			set
			{
				imageRefType = value;
			}
		}
		/// <summary>
		/// Represents the property to Gets or Sets ImageDelay.
		/// </summary>
		/// <value>Instance of ImageDelay</value>
		public string ImageDelay
		{
			get
			{
				return imageDelay;
			}
			set
			{
				imageDelay = value;
			}
		}
		/// <summary>
		/// Represents the property to Gets or Sets ImageAvailDate.
		/// </summary>
		/// <value>Instance of ImageAvailDate</value>
		public string ImageAvailDate
		{
			get
			{
				return imageAvailDate;
			}
			set
			{
				imageAvailDate = value;
			}
		}
		/// <summary>
		/// Represents the property to Gets or Sets ImageTimeToLife.
		/// </summary>
		/// <value>Instance of ImageTimeToLife</value>
		public string ImageTtl
		{
			get
			{
				return imageTtl;
			}
			set
			{
				imageTtl = value;
			}
		}
		/// <summary>
		/// Represents the property to Gets or Sets Check Support.
		/// </summary>
		/// <value>Instance of CheckSupportEnum</value>
		public CheckSupportEnum CheckSupport
		{
			get
			{
				return checkSupport;
			}
			// Setting this property, even to the default value, makes the element appear on
			// output.
			set
			{
				checkSupport = value;
				checkSupportDefined = true;
			}
		}

		/// <summary>
		/// The image type and the reference type are always written, even when never set, using the
		/// enum's zero value. Enum.GetName returns null for a value that is not defined.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			xtw.WriteElementString(StringTable2.fmp(1901585654), Enum.GetName(typeof(ImageTypeEnum), this.imageType));
			if (this.imageRef != null)
				xtw.WriteElementString(StringTable2.fmp(1901585627), this.imageRef);
			xtw.WriteElementString(StringTable2.fmp(1901585638), Enum.GetName(typeof(ImageRefTypeEnum), this.imageRefType));
			if (this.imageDelay != null)
				xtw.WriteElementString(StringTable2.fmp(1901585563), this.imageDelay);
			if (this.imageAvailDate != null)
				xtw.WriteElementString(StringTable2.fmp(1901585546), this.imageAvailDate);
			if (this.imageTtl != null)
				xtw.WriteElementString(StringTable2.fmp(1901585599), this.imageTtl);
			// Check support is written only when it was parsed or set explicitly.
			if (this.checkSupportDefined)
				xtw.WriteElementString(StringTable2.fmp(1901585580), Enum.GetName(typeof(CheckSupportEnum), this.checkSupport));
			xtw.WriteEndElement();
		}
		private ImageTypeEnum imageType;
		private string imageRef;
		private ImageRefTypeEnum imageRefType;
		private string imageDelay;
		private string imageAvailDate;
		private string imageTtl;
		private CheckSupportEnum checkSupport;
		private bool checkSupportDefined;
	}
}
