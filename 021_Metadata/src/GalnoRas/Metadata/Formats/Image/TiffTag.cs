using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Core;
using GalnoRas.Metadata.Formats.Image.Ifd;
using GalnoRas.Metadata.Internal;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents the base type for Classic TIFF tags.
    /// </summary>
    public abstract class TiffTag : MetadataProperty
    {
        TiffTagType tagType;
        TiffTagID tagId;
        object rawValue;

        /// <summary>
        /// The property name is always the tag ID's enum name. The typed array is kept apart from
        /// the display value.
        /// </summary>
        internal TiffTag(TiffTagID id, TiffTagType type, PropertyValue value, object rawValue)
            : base(id.ToString(), value)
        {
            // A null raw value throws here, so GetValue never returns null for a constructed tag.
            ArgumentGuard.ThrowIfNull(rawValue, StringTable.GetTagName(-510266934));

            this.TagID = id;
            this.TagType = type;
            this.SetRawValue(rawValue);
        }

        /// <summary>
        /// Gets type of the TIFF tag.
        /// </summary>
        public TiffTagType TagType
        {
            get { return this.tagType; }
            private set { this.tagType = value; }
        }

        /// <summary>
        /// Gets ID of the TIFF tag.
        /// </summary>
        public TiffTagID TagID
        {
            get { return this.tagId; }
            private set { this.tagId = value; }
        }

        /// <summary>
        /// Returns the typed array given at construction, such as an Int16 or TiffSRational array,
        /// not the PropertyValue.
        /// </summary>
        internal object GetValue()
        {
            return this.rawValue;
        }

        private void SetRawValue(object value)
        {
            this.rawValue = value;
        }
    }
}
