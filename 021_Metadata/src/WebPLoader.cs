/*
 * Recognizes WebP input by checking a header on the stream; on success it builds the root package
 * on the same stream, otherwise it returns null.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Options;

internal sealed class WebPLoader : MetadataLoaderBase
{
    #region Overrides

    internal override FileFormat GetFileFormat { get { return FileFormat.WebP; } }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
    {
        if (new ExifSegment(stream).TryReadHeader())
        {
            return new WebPRootPackage(stream);
        }
        return null;
    }

    #endregion
}
