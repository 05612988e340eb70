/*
 * Document info for audio that carries only the file type and size given to DocumentInfo.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class AudioDocumentInfo : DocumentInfo
    {
        internal AudioDocumentInfo(FileType fileType, long size) :
            base(fileType, size) { }
    }
}
