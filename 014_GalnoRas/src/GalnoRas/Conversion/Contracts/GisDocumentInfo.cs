using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents GIS File information
    /// </summary>
    public class GisDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Carries only the base information.
        /// </summary>
        internal GisDocumentInfo(FileType format, long size) : base(format, size)
        {
        }
    }
}
