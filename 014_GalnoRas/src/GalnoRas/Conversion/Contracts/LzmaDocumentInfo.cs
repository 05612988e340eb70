using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents the LZMA archive Document Information.
    /// </summary>
    public class LzmaDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Carries only the base information.
        /// </summary>
        internal LzmaDocumentInfo(FileType format, long size)
            : base(format, size)
        {
        }
    }
}
