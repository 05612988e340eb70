/*
 * Serialises an ExifPackage into TIFF-structured bytes, and builds an ExifPackage from the tag
 * directories loaded into this object. ToBytes and ToBytesWithOffset create a writer over a fresh
 * memory stream. WritePackage first lays out the directories through ExifWriter and
 * ExifLayoutWriter, then copies the data of external tag values to the offsets their entries
 * record. BuildPackage reads the root directory together with its Exif and GPS sub-directories.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Common;

internal sealed partial class ExifPackageWriter : TiffImage2
{
    public static byte[] ToBytes(GalnoRas.Metadata.Standards.Exif.ExifPackage package, GalnoRas.Metadata.Common.ByteOrder byteOrder)
    {
        return ToBytesWithOffset(package, byteOrder, 0L);
    }

    public static byte[] ToBytesWithOffset(GalnoRas.Metadata.Standards.Exif.ExifPackage package, GalnoRas.Metadata.Common.ByteOrder byteOrder, long offset)
    {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            ExifPackageWriter writer = new ExifPackageWriter(stream, offset, byteOrder);
            writer.WritePackage(package, byteOrder);
            // ToArray copies the whole buffer, whatever stream position the writer left.
            return stream.ToArray();
        }
    }

    public GalnoRas.Metadata.Standards.Exif.ExifPackage BuildPackage()
    {
        GalnoRas.Metadata.Standards.Exif.ExifIfdPackage exifIfdPackage = null;
        GalnoRas.Metadata.Standards.Exif.ExifGpsPackage gpsPackage = null;
        // The Exif and GPS directories are optional; an absent tag leaves its package null here.
        MetadataEntry exifIfdEntry = FindTagValue(GalnoRas.Metadata.Formats.Image.TiffTagID.ExifIfd, true);
        if (exifIfdEntry != null)
        {
            exifIfdPackage = new GalnoRas.Metadata.Standards.Exif.ExifIfdPackage(GetRootDirectory().gkg(exifIfdEntry.CurrentOffset().fil()));
        }

        MetadataEntry gpsEntry = FindTagValue(GalnoRas.Metadata.Formats.Image.TiffTagID.GpsIfd, true);
        if (gpsEntry != null)
        {
            gpsPackage = new GalnoRas.Metadata.Standards.Exif.ExifGpsPackage(GetRootDirectory().gkg(gpsEntry.CurrentOffset().fil()));
        }

        // Indexing needs at least one tag directory; the first one is taken as the root whose
        // entries fill the package.
        TreeNode2 rootDirectory = GetTagDirectories()[0];
        ComputeMaxOffset(rootDirectory);
        // Absent directories are replaced by empty packages, so the result holds both parts in
        // every case.
        GalnoRas.Metadata.Standards.Exif.ExifPackage package = new GalnoRas.Metadata.Standards.Exif.ExifPackage(gpsPackage ?? new GalnoRas.Metadata.Standards.Exif.ExifGpsPackage(), exifIfdPackage ?? new GalnoRas.Metadata.Standards.Exif.ExifIfdPackage());
        package.AddRange(GetRootDirectory().gkg(rootDirectory.CurrentOffset().fil()));
        return package;
    }

    private void WritePackage(GalnoRas.Metadata.Standards.Exif.ExifPackage package, GalnoRas.Metadata.Common.ByteOrder byteOrder)
    {
        ExifLayoutWriter layoutWriter = new ExifLayoutWriter(ExifWriter.WriteExif(package, byteOrder, ((BinaryStreamBase)this).ActiveStream(), GetConverter(), GetRootDirectory()), ((BinaryStreamBase)this).ActiveStream(), GetConverter());
        layoutWriter.kkj();
        foreach (IGroupItem item in layoutWriter.cdn())
        {
            foreach (TiffTagEntry entry in ((MetadataEntry)(object)item).CurrentOffset().fil())
            {
                // Entries not marked external are skipped. For each external entry, the stream
                // seeks to the value offset read with this writer's byte order, then writes
                // GetByteSize bytes of the entry's data there, with the size cast to int.
                if (!entry.IsExternal())
                {
                    continue;
                }

                ((BinaryStreamBase)this).ActiveStream().Seek(TiffValueHelper.ReadValueOffset(entry, (ByteOrderConverter)GetConverter()), System.IO.SeekOrigin.Begin);
                ((BinaryStreamBase)this).ActiveStream().Write(entry.GetData(), 0, (int)entry.GetByteSize());
            }
        }
    }
}
