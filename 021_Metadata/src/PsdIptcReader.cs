/*
 * Reads and replaces Exif data kept in a Photoshop image resource block. GetExifPackage parses
 * that block's bytes into a package and returns null when the block is absent. Writing removes the
 * existing block before it appends a new one built from the serialized package.
 */
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Standards.Exif;

internal sealed class PsdIptcReader : PhotoshopImageResources, ExifSource
{
    public bool Any()
    {
        return FindBlockById(ImageResourceID.ExifData1Photoshop7) != null;
    }

    public ExifPackage GetExifPackage()
    {
        var resBlock = FindBlockById(ImageResourceID.ExifData1Photoshop7);
        if (resBlock == null)
            return null;

        using (Stream stream = new MemoryStream(resBlock.Data))
        {
            var exifReader = new ExifPackageWriter(stream);
            return exifReader.BuildPackage();
        }
    }

    public byte[] GetExifBytes()
    {
        return new byte[0];
    }

    public void SetExifPackage(ExifPackage exif)
    {
        // Always serializes little-endian; WriteExif takes an explicit byte order for other cases.
        WriteExif(exif, ByteOrder.LittleEndian);
    }

    public void WriteExif(ExifPackage exif, ByteOrder byteOrder)
    {
        Remove();

        byte[] data = ExifPackageWriter.ToBytes(exif, byteOrder);

        var resBlock = new ImageResourceBlock("Exif", ImageResourceID.ExifData1Photoshop7, null, data, 0, 12);
        AppendBlock(resBlock);
    }

    public void Remove()
    {
        RemoveBlock(ImageResourceID.ExifData1Photoshop7);
    }
}
