/*
 * Loads DjVu metadata. SelneNo.Image.GetFileFormat checks the stream, and a DjVuRootPackage is
 * built only when it reports Djvu. Both any other format and any exception during detection or
 * construction give null.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Options;
using System.IO;

internal sealed class DjVuMetadataLoader : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.DjVu;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
    {
        try
        {
            if (SelneNo.Image.GetFileFormat(stream) == SelneNo.FileFormat.Djvu)
            {
                return new DjVuRootPackage(stream);
            }
            return null;
        }
        catch
        {
            return null;
        }
    }
}
