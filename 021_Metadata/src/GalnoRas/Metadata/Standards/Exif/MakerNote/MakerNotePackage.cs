using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;

namespace GalnoRas.Metadata.Standards.Exif.MakerNote
{
    /// <summary>
    /// Represents a base container for metadata collection related to Maker Note management.
    /// </summary>
    public abstract class MakerNotePackage : ExifDictionaryBasePackage
    {
        /// <summary>
        /// Gets the specified property value.
        /// </summary>
        /// <param name="tagId">The tag identifier.</param>
        /// <returns>A property value.</returns>
        internal string GetTagString(ushort tagId)
        {
            // Any ushort is accepted by the enum cast. This lets maker-note ids that have no named
            // TiffTagID member use the same string lookup.
            return GetArrayValue((TiffTagID)tagId);
        }
    }
}
