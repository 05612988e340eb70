/*
 * Declares 7z as the only type it can build, and returns a new SevenZipDocument on each
 * CreateBuilder call.
 */
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class SevenZipBuilderFactory : DocumentProducer
{
    public SevenZipBuilderFactory()
    {
    }

    public static readonly IEnumerable<FileType> CanBuild = new FileType[]
    {
        CompressionFileType.SevenZ
    };

    public override IDocument CreateBuilder()
    {
        return new SevenZipDocument();
    }
}
