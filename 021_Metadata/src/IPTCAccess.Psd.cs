/*
 * Produces a PSD root package for the stream only when the header check on it succeeds; otherwise
 * it returns null without throwing.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Options;

internal sealed class PsdPackageLoader : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Psd;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions options)
    {
        var reader = new AsfHeaderChecker(stream);
        return reader.IsAsfHeader() ? new PsdRootPackage(stream) : null;
    }
}
