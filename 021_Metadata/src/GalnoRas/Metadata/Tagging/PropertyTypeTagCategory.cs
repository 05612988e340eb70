/*
 * Groups nine PropertyTag objects, covering links, hashes, measures, signatures, identifiers,
 * locations, fonts, colors and bitrates, into one category. The internal constructor builds every
 * tag with its own PropertyTagId and a reference back to this category, so each tag can be traced
 * to its owner. Outside code can only read the properties, since the private setters are used only
 * in the constructor, and none of them is null once construction finishes.
 */
namespace GalnoRas.Metadata.Tagging
{
	public class PropertyTypeTagCategory : TagCategory
	{
		private PropertyTag link;

		private PropertyTag hash;

		private PropertyTag measure;

		private PropertyTag digitalSignature;

		private PropertyTag identifier;

		private PropertyTag location;

		private PropertyTag font;

		private PropertyTag color;

		private PropertyTag bitrate;

		public PropertyTag Link
		{
			get
			{
				return link;
			}
			private set
			{
				link = value;
			}
		}

		public PropertyTag Hash
		{
			get
			{
				return hash;
			}
			private set
			{
				hash = value;
			}
		}

		public PropertyTag Measure
		{
			get
			{
				return measure;
			}
			private set
			{
				measure = value;
			}
		}

		public PropertyTag DigitalSignature
		{
			get
			{
				return digitalSignature;
			}
			private set
			{
				digitalSignature = value;
			}
		}

		public PropertyTag Identifier
		{
			get
			{
				return identifier;
			}
			private set
			{
				identifier = value;
			}
		}

		public PropertyTag Location
		{
			get
			{
				return location;
			}
			private set
			{
				location = value;
			}
		}

		public PropertyTag Font
		{
			get
			{
				return font;
			}
			private set
			{
				font = value;
			}
		}

		public PropertyTag Color
		{
			get
			{
				return color;
			}
			private set
			{
				color = value;
			}
		}

		public PropertyTag Bitrate
		{
			get
			{
				return bitrate;
			}
			private set
			{
				bitrate = value;
			}
		}

		/// <summary>
		/// Internal, so code outside the assembly can't create categories; Tags builds the instance
		/// it exposes as Tags.PropertyType, and every tag has to be assigned here because nothing
		/// else sets these fields.
		/// </summary>
		internal PropertyTypeTagCategory()
		{
			Link = new PropertyTag(PropertyTagId.DesignationLink, this);
			Hash = new PropertyTag(PropertyTagId.DesignationHash, this);
			Measure = new PropertyTag(PropertyTagId.DesignationMeasure, this);
			DigitalSignature = new PropertyTag(PropertyTagId.DesignationDigitalSignature, this);
			Identifier = new PropertyTag(PropertyTagId.DesignationIdentifier, this);
			Location = new PropertyTag(PropertyTagId.DesignationLocation, this);
			Font = new PropertyTag(PropertyTagId.DesignationFont, this);
			Color = new PropertyTag(PropertyTagId.DesignationColor, this);
			Bitrate = new PropertyTag(PropertyTagId.DesignationBitrate, this);
		}
	}
}
