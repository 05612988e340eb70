/*
 * Detects the stream's format. A word-processing root package is returned only when detection
 * succeeds and the mapper recognises a known word-processing format; otherwise the result is null.
 * The detected load format and encryption flag travel into the package through LoadSettings.
 */
using System.IO;
using ZenbeMex;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Document;
using GalnoRas.Metadata.Options;

internal sealed class WordProcessingLoader : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat
    {
        get { return FileFormat.WordProcessing; }
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions options)
    {
        FileFormatInfo info = FileFormatUtil.DetectFileFormat(stream);
        if (info != null)
        {
            var settings = new LoadSettings(info.LoadFormat, info.IsEncrypted);
            var mapper = new WordFormatMapper(settings);
            if (mapper.ToWordFormat() != WordProcessingFormat.Unknown)
            {
                return new WordProcessingRootPackage(stream, settings, options);
            }
        }

        return null;
    }
}
