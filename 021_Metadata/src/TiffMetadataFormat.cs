/*
 * Loads a TIFF metadata package only when the byte-order header is valid. It returns null when the
 * caller asks for Cr2 or Dng, or when the header is not valid.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Options;

sealed class TiffMetadataFormat : MetadataLoaderBase
{
    internal override FileFormat GetFileFormat() => FileFormat.Tiff;
    protected override RootMetadataPackage LoadPackage(Stream input, LoadOptions options)
    {
        // With null options both checks are false and loading goes ahead.
        if (options?.FileFormat == FileFormat.Cr2 || options?.FileFormat == FileFormat.Dng)
        {
            return null;
        }

        ByteOrderDetector2 tiffImage = new ByteOrderDetector2(input);
        if (tiffImage.IsValid())
        {
            return new TiffRootPackage(input, tiffImage.Header());
        }

        return null;
    }
}
