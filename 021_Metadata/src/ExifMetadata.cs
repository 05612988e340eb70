using GalnoRas.Metadata.Formats;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Formats.Package.Archive;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Psd;
using System.Collections.Generic;

/// <summary>
/// Exif support for a chunk-based format.
/// </summary>
internal sealed class ExifMetadata : ChunkedFormatHandler, ExifSource
{
    /// <summary>
    /// Determines whether has EXIF package.
    /// </summary>
    public bool HasExif()
    {
        return this.ReadChunks(StringTable.GetTagName(-510292389)).Count > 0;
    }

    /// <summary>
    /// Gets an Exif package.
    /// </summary>
    public GalnoRas.Metadata.Standards.Exif.ExifPackage GetExifPackage()
    {
        List<DataChunk> resources = this.ReadChunks(StringTable.GetTagName(-510292389));

        if (resources.Count > 0)
        {
            // Only the first chunk is read. Any further ones are ignored.
            DataChunk firstResource = resources[0];
            ExifPackageWriter exifReader = new ExifPackageWriter(this.ActiveStream, firstResource.CalculateEnd());
            return exifReader.BuildPackage();
        }

        return null;
    }

    /// <summary>
    /// Gets an Exif TIFF header.
    /// </summary>
    public byte[] GetExifTiffHeader()
    {
        // This format exposes no TIFF header, so the result is always null.
        return null;
    }

    /// <summary>
    /// Packages an Exif package into file.
    /// </summary>
    public void WriteExif(GalnoRas.Metadata.Standards.Exif.ExifPackage package)
    {
        // Existing chunks are removed first, so only the chunk written below remains.
        this.RemoveExif();

        // just one block of EXIF data is supported 
        DataChunk xmpResource = ReadChunks(StringTable.GetTagName(-510292448))[0];
        // The package is always encoded little-endian.
        byte[] buffer = ExifPackageWriter.ToBytes(package, GalnoRas.Metadata.Common.ByteOrder.LittleEndian);
        // The new chunk goes right after the first chunk of the other name. If the file has none,
        // the [0] index above throws ArgumentOutOfRangeException.
        WriteChunk(xmpResource.Position + xmpResource.CalculateSize(), StringTable.GetTagName(-510292389), buffer);
    }

    /// <summary>
    /// Removes Exif package.
    /// </summary>
    public void RemoveExif()
    {
        List<DataChunk> resources = ReadChunks(StringTable.GetTagName(-510292389));
        if (resources.Count > 0)
        {
            WriteRecord(resources[0]);

            // single Exif resource is supported
            if (resources.Count > 1)
            {
                // Each call reads the chunks again, so positions reflect the file after the
                // previous step. The recursion continues while more than one chunk was found.
                this.RemoveExif();
            }
        }
    }
}
