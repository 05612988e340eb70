/*
 * Describes an XML source by file type and size alone, adding nothing to DocumentInfo.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// XML document information.
    /// </summary>
    public class XmlDocumentInfo : DocumentInfo
    {
        internal XmlDocumentInfo(FileType fileType, long size) : base(fileType, size)
        {
        }
    }
}
