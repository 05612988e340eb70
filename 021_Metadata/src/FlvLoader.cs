/*
 * Recognises FLV input: LoadPackage builds an FlvRootPackage over the stream only when DataEncoder
 * reads a non-null header, and otherwise returns null.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Video;
using GalnoRas.Metadata.Options;

internal sealed class FlvLoader : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Flv;
    }

    protected override RootMetadataPackage LoadPackage(Stream s, LoadOptions loadOptions)
    {
        var header = new DataEncoder(s);
        if (header.ReadHeader() != null)
        {
            return new FlvRootPackage(s);
        }

        return null;
    }
}
