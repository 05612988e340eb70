/*
 * Probes the stream through a box container and builds a HEIF root package on the same stream only
 * when a known tag is found, otherwise returning null.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Options;

internal sealed class HeifMetadataLoader : MetadataLoaderBase
{
    protected override RootMetadataPackage LoadPackage(Stream dataStream, LoadOptions loadOptions)
    {
        var boxContainer = new MetadataBoxContainer(dataStream);
        return !boxContainer.HasKnownTag() ? null : new HeifRootPackage(dataStream);
    }

    internal override FileFormat GetFileFormat { get { return FileFormat.Heif; } }
}
