/*
 * Reports the Mov format and returns a MovRootPackage over the same stream only when MovFileReader
 * finds a known tag; otherwise LoadPackage returns null, and loadOptions is unused.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Video;
using GalnoRas.Metadata.Options;
using System.IO;

internal sealed class MovMetadataLoader : MetadataLoaderBase
{
    [System.Runtime.CompilerServices.SpecialName]
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Mov;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
    {
        MovFileReader reader = new MovFileReader(stream);
        if (!reader.HasKnownTag())
        {
            return null;
        }
        return new MovRootPackage(stream);
    }
}
