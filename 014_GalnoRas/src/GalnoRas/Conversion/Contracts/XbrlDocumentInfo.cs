/*
 * Describes an XBRL source by file type and size alone, adding no members to DocumentInfo.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// XBRL document information.
    /// </summary>
    public class XbrlDocumentInfo : DocumentInfo
    {
        internal XbrlDocumentInfo(FileType fileType, long size) : base(fileType, size)
        {
        }
    }
}
