/*
 * Document info for bzip2 that carries only the file type and size given to DocumentInfo.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class Bzip2DocumentInfo : DocumentInfo
    {
        internal Bzip2DocumentInfo(FileType fileType, long size)
            : base(fileType, size) { }
    }
}
