/*
 * Builds its data through WordProcessingDocumentInfo, always passing false as the second
 * constructor argument.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class TxtDocumentInfo : WordProcessingDocumentInfo
    {
        internal TxtDocumentInfo(ZenbeMex.Document document, FileType fileType, long fileSize) : base(document, false, fileType, fileSize)
        {
        }
    }
}
