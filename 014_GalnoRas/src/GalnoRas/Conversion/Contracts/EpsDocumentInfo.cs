/*
 * Describes an EPS image with only the fields ImageDocumentInfo fills; BitsPerPixel stays 0 when
 * the image reports FileFormat.Eps.
 */
using SelneNo;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents EPS file information
    /// </summary>
    public class EpsDocumentInfo : ImageDocumentInfo
    {
        internal EpsDocumentInfo(Image image, FileType format, long size) : base(image, format, size)
        {
        }
    }
}
