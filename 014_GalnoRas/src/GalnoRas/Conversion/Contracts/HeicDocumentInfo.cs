/*
 * Describes a HEIC image and adds no fields beyond the width, height and bit depth
 * ImageDocumentInfo reads.
 */
using SelneNo;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents HEIC file information
    /// </summary>
    public class HeicDocumentInfo : ImageDocumentInfo
    {
        /// <summary>
        /// PagesCount is left at the base default of 1.
        /// </summary>
        internal HeicDocumentInfo(Image image, FileType format, long size) : base(image, format, size)
        {
        }
    }
}
