/*
 * Builds XZ archive documents: CanBuild lists Xz as the only buildable type, and CreateDocument
 * returns a new XzArchiveDocument on every call.
 */
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class XzArchiveBuilder : DocumentProducer
{
    public static readonly IEnumerable<FileType> CanBuild = (IEnumerable<FileType>)new GalnoRas.Conversion.FileTypes.FileType[1]
    {
  (GalnoRas.Conversion.FileTypes.FileType) CompressionFileType.Xz
    };

    public override IDocument CreateDocument() => (IDocument)new XzArchiveDocument();
}
