/*
 * Produces documents for the Tar type only; CreateDocument returns a new TarArchiveDocument on
 * each call.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

internal sealed class TarBuilder : DocumentProducer
{
    public TarBuilder()
    {
    }

    public static readonly IEnumerable<FileType> CanBuild = new FileType[] { CompressionFileType.Tar };

    public override IDocument CreateDocument()
    {
        return new TarArchiveDocument();
    }
}
