/*
 * Builds the metadata root for BMP images. LoadPackage first checks the stream's detected image
 * format and creates a BmpRootPackage only when it is BMP; otherwise it returns null.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using System.IO;

internal sealed class BmpMetadataLoader : MetadataLoaderBase
{
    [System.Runtime.CompilerServices.SpecialName]
    internal override GalnoRas.Metadata.Common.FileFormat GetFileFormat()
    {
        return GalnoRas.Metadata.Common.FileFormat.Bmp;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, GalnoRas.Metadata.Options.LoadOptions loadOptions)
    {
        RootMetadataPackage result;
        try
        {
            if (SelneNo.Image.GetFileFormat(stream) == SelneNo.FileFormat.Bmp)
            {
                result = new BmpRootPackage(stream);
            }
            else
            {
                result = null;
            }
        }
        catch
        {
            result = null;
        }
        return result;
    }
}
