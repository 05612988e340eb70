/*
 * Keeps Exif data inside a box container as a four-byte prefix followed by big-endian
 * TIFF-structured Exif bytes, and rebuilds a package from that layout on load.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Exif;

internal sealed class ExifCarrierRecord : MetadataBoxContainer, ExifSource
{
    protected override string GetFirstMarker { get { return "ImageDescription"; } }

    protected override string GetSecondMarker { get { return null; } }

    public ExifPackage LoadExifPackage()
    {
        var exifData = ReadData();
        if (exifData != null)
        {
            using (var stream = new MemoryStream(exifData))
            {
                var tiffHeaderOffset = GetConverter().ReadUInt32(stream, 4);
                // The package is read from the prefix value plus 4; saving writes the prefix as 0,
                // so the Exif bytes start right after it.
                var packageWriter = new ExifPackageWriter(stream, tiffHeaderOffset + 4);
                return packageWriter.BuildPackage();
            }
        }

        return null;
    }

    public byte[] GetExifStream() { return null; }
    /// <summary>
    /// Reports whether any data is stored, not whether it parses as Exif.
    /// </summary>
    public bool HasExif() { return ReadData() != null; }
    public void RemoveExif() { Commit(); }

    public void SaveExifPackage(ExifPackage package)
    {
        var exifBytes = ExifPackageWriter.ToBytes(package, ByteOrder.BigEndian);
        using (var buffer = new MemoryStream())
        {
            GetConverter().WriteUInt32(buffer, 0U); // TIFF offset: 0 bytes
            buffer.Write(exifBytes, 0, exifBytes.Length);
            WriteData(buffer.ToArray());
        }
    }
}
