/*
 * Keeps only the file type and size; no model content is read.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class ThreeDDocumentInfo : DocumentInfo
    {
        internal ThreeDDocumentInfo(FileType fileType, long fileSize) : base(fileType, fileSize)
        {
        }
    }
}
