/*
 * Reports the Epub format and returns an EpubRootPackage over the stream only when EpubPackageFile
 * judges it valid; otherwise LoadPackage returns null, and loadOptions is unused.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Ebook;
using GalnoRas.Metadata.Options;
using System.IO;

internal sealed class EpubMetadataLoader : MetadataLoaderBase
{
    [System.Runtime.CompilerServices.SpecialName]
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Epub;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
    {
        if (!new EpubPackageFile(stream).IsValid())
        {
            return null;
        }
        return new EpubRootPackage(stream);
    }
}
