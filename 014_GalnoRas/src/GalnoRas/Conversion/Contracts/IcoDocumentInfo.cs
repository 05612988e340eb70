/*
 * Describes an ICO image and relies entirely on ImageDocumentInfo for its size and bit-depth
 * values.
 */
using SelneNo;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents ICO file information
    /// </summary>
    public class IcoDocumentInfo : ImageDocumentInfo
    {
        /// <summary>
        /// PagesCount stays 1, the value the DocumentInfo constructor sets.
        /// </summary>
        internal IcoDocumentInfo(Image image, FileType format, long size) : base(image, format, size)
        {
        }
    }
}
