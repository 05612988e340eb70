/*
 * Produces LZMA documents: Build returns a new LzmaArchiveConverter2 on each call, and CanBuild
 * lists LZMA as its only type.
 */
#pragma warning disable 1591

using System.Collections.Generic;

using GalnoRas.Conversion.FileTypes;

internal sealed class LzmaCompressionBuilder : DocumentProducer
{
    public LzmaCompressionBuilder()
    {
    }

    public static readonly IEnumerable<FileType> CanBuild = new FileType[] { CompressionFileType.Lzma };

    public override IDocument Build()
    {
        return new LzmaArchiveConverter2();
    }
}
