/*
 * Holds the file type and size of a Z source through DocumentInfo, with no members of its own.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Z file information.
    /// </summary>
    public class ZDocumentInfo : DocumentInfo
    {
        internal ZDocumentInfo(FileType fileType, long size) : base(fileType, size)
        {
        }
    }
}
