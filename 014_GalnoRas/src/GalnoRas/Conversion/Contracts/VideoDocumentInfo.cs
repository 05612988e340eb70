/*
 * Stores only the inherited file type and size; no video data is read.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class VideoDocumentInfo : DocumentInfo
    {
        internal VideoDocumentInfo(FileType fileType, long fileSize) : base(fileType, fileSize)
        {
        }
    }
}
