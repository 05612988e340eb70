using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Formats.Raw;

namespace GalnoRas.Metadata.Formats.Raw
{
	/// <summary>
	/// Represents Exif tag.
	/// </summary>
	public abstract class ExifTag : MetadataProperty
	{
		private TiffTagType _tagType;
		private ExifTagID _tagId;
		private object _data;

		/// <summary>
		/// The base class gets tagId.ToString() as the property name, so an id that is not a named
		/// enum member appears as its number. The data argument must not be null, and that check
		/// runs only after the base constructor has finished.
		/// </summary>
		internal ExifTag(ExifTagID tagId, TiffTagType tagType, PropertyValue value, object data)
			: base(tagId.ToString(), value)
		{
			ArgumentGuard.ThrowIfNull(data, StringTable.GetTagName(-510266934));

			TagID = tagId;
			TagType = tagType;
			_data = data;
		}

		/// <summary>
		/// Gets the type of the tag.
		/// </summary>
		public TiffTagType TagType
		{
			get { return _tagType; }
			// The setters are private, so the id and type are fixed once the tag is constructed.
			private set { _tagType = value; }
		}

		/// <summary>
		/// Gets the id of the tag.
		/// </summary>
		public ExifTagID TagID
		{
			get { return _tagId; }
			private set { _tagId = value; }
		}

		/// <summary>
		/// Returns the raw data given to the constructor, not the PropertyValue passed to the base
		/// class.
		/// </summary>
		internal object GetValue()
		{
			return _data;
		}
	}
}
