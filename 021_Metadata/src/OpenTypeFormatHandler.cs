/*
 * Detects OpenType fonts: LoadPackage lets a FontCollectionParser check the stream and builds an
 * OpenTypeRootPackage over that same stream only when the check passes, otherwise returning null.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Font;
using GalnoRas.Metadata.Options;
using System.IO;

/// <summary>
/// Creates the metadata package of OpenType fonts
/// </summary>
internal sealed class OpenTypeFormatHandler : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.OpenType;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
    {
        var openTypeFileDetector = new FontCollectionParser(stream);
        if (openTypeFileDetector.IsValidFont())
        {
            return new OpenTypeRootPackage(stream);
        }
        return null;
    }
}
