using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Z standard file information.
    /// </summary>
    public class ZstDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Zstandard archives expose only the file type and size from the base class.
        /// </summary>
        internal ZstDocumentInfo(FileType fileType, long size) : base(fileType, size)
        {
        }
    }
}
