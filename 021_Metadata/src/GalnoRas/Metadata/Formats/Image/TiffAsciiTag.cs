using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes metadata of TIFF ASCII tag.
    /// </summary>
    public sealed class TiffAsciiTag : TiffTag
    {
        /// <summary>
        /// Gets the value of the tag.
        /// </summary>
        /// <value>
        /// The tag value.
        /// </value>
        public string TagValue { get { return ((string)Value.RawValue); } }
    }
}
