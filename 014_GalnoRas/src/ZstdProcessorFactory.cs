/*
 * Creates a new ZstandardArchiveSource on each call, and CanBuild lists Zst as its only buildable
 * type.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

internal sealed class ZstdProcessorFactory : DocumentProducer
{
    public ZstdProcessorFactory()
    {
    }

    public static readonly IEnumerable<FileType> CanBuild = new FileType[] { CompressionFileType.Zst };

    public override IDocument CreateDocument()
    {
        return new ZstandardArchiveSource();
    }
}
