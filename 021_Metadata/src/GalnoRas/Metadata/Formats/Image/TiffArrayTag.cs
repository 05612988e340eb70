using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes metadata of TIFF tag with array of values.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class TiffArrayTag<T> : TiffTag
    {
        private readonly T[] value;

        /// <summary>
        /// The same array goes to the base and is kept here. TagValue returns this array itself,
        /// not a copy.
        /// </summary>
        internal TiffArrayTag(TiffTagID tagID, TiffTagType tagType, PropertyValue rawValue, T[] value)
            : base(tagID, tagType, rawValue, value)
        {
            this.value = value;
        }

        /// <summary>
        /// Gets the value of the tag.
        /// </summary>
        /// <value>
        /// The tag value.
        /// </value>
        public T[] TagValue { get { return value; } }
    }
}
