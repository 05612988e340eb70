/*
 * Exposes an Exif package kept as one data block of a block container, addressed by a fixed Guid.
 * Reading fetches the block bytes and parses them into an ExifPackage; writing removes any old
 * block and stores the package serialized little-endian.
 */
using System;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Exif;

internal sealed class ExifMetadataReader : BlockContainerReader, ExifSource
{
    /// <summary>
    /// Parsed once at type initialization; the Guid constructor throws if the text is not in a GUID
    /// format.
    /// </summary>
    private static readonly Guid ExifPackageId = new Guid(StringTable.GetTagName(-510292033));

    /// <inheritdoc />
    public ExifPackage GetExifPackage()
    {
        var data = ReadBlockData(ExifPackageId);
        if (data == null)
        {
            return null;
        }

        using (var stream = new MemoryStream(data))
        {
            var reader = new ExifPackageWriter(stream);
            return reader.BuildPackage();
        }
    }

    /// <inheritdoc />
    public byte[] GetExifBytes()
    {
        return null;
    }

    /// <inheritdoc />
    public bool HasExifPackage()
    {
        return FindBlock(ExifPackageId) != null;
    }

    /// <inheritdoc />
    public void RemoveExifPackage()
    {
        RemoveBlock(ExifPackageId);
    }

    /// <inheritdoc />
    public void WriteExif(ExifPackage package)
    {
        RemoveExifPackage();
        byte[] data = ExifPackageWriter.ToBytes(package, ByteOrder.LittleEndian);
        WriteBlock(ExifPackageId, data);
    }
}
