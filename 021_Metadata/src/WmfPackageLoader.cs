/*
 * Returns a WMF root package when format detection reports WMF, and null otherwise, including when
 * detection throws any exception.
 */
using System.IO;

using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Options;

internal sealed class WmfPackageLoader : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Wmf;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions options)
    {
        try
        {
            if (SelneNo.Image.GetFileFormat(stream) == SelneNo.FileFormat.Wmf)
                return new WmfRootPackage(stream);

            return null;
        }
        catch
        {
            return null;
        }
    }
}
