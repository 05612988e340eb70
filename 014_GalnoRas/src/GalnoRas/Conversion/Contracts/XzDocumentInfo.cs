/*
 * Describes an XZ source by file type and size alone, adding nothing to DocumentInfo.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// XZ file information.
    /// </summary>
    public class XzDocumentInfo : DocumentInfo
    {
        internal XzDocumentInfo(FileType fileType, long size) : base(fileType, size)
        {
        }
    }
}
