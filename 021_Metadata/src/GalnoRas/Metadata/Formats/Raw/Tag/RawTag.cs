using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Raw.Tag
{
    /// <summary>
    /// Represents a base class for RAW file tags.
    /// </summary>
    public abstract class RawTag : MetadataProperty
    {
        private RawTagType type;
        private uint id;
        private object rawValue;
        /// <summary>
        /// The tag ID's decimal text becomes the property name, so ID 271 is named "271". The raw
        /// value must not be null.
        /// </summary>
        internal RawTag(uint tagID, RawTagType tagType, PropertyValue value, object internalValue)
            : base(tagID.ToString(), value)
        {
            ArgumentGuard.ThrowIfNull(internalValue, "internalValue");

            TagID = tagID;
            TagType = tagType;

            SetRawValue(internalValue);
        }

        /// <summary>
        /// Gets type of the RAW tag.
        /// </summary>
        public RawTagType TagType
        {
            get => type;
            private set => type = value;
        }

        /// <summary>
        /// Gets the tag identifier.
        /// </summary>
        public uint TagID
        {
            get => id;
            private set => id = value;
        }

        /// <summary>
        /// Subclasses compare by this object, casting it to their unsigned array type rather than
        /// using the widened property value.
        /// </summary>
        internal object GetRawValue() => rawValue;
        private void SetRawValue(object value) => rawValue = value;
    }
}
