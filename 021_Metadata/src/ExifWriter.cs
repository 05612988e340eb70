/*
 * Lays out an EXIF structure and returns its records, ordered by offset, in an
 * AttachmentSynchronizer. IFD0 sits at offset 8 and its external tag data follows it. Then come
 * the Exif and GPS sub-IFDs, each written by WriteIfd and linked from IFD0 through a pointer tag.
 * metadataStart carries the next free offset from one region to the next, so the order of these
 * steps fixes every offset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Standards.Exif;

internal static class ExifWriter
{
    public static AttachmentSynchronizer WriteExif(ExifPackage package, ByteOrder byteOrder, Stream stream, BinaryStreamCodec codec, RootDirectory readerExif)
    {
        uint ifdStart = 0;

        // DXP tags aren't written to IFD block
        var writingTags = new ReadOnlyList<TiffTag>();
        // ExifIfd and GpsIfd tags in the package are dropped here; pointer tags are rebuilt below
        // only for sub-packages that have entries.
        foreach (MetadataProperty property in package)
        {
            var tag = property as TiffTag;
            if (tag == null)
            {
                continue;
            }

            if (tag.TagID != TiffTagID.ExifIfd && tag.TagID != TiffTagID.GpsIfd)
            {
                writingTags.AddItem(tag);
            }
        }

        var tiffTags = readerExif.CreateTagEntries(writingTags);

        var ifd = new TiffTagCollection(stream, codec, new List<TiffTagEntry>(tiffTags));
        var ifd0 = new TreeNode2(ifdStart + 8u, 0, ifd);

        // Build ExifIfd if at least one tag exists
        TiffTagEntry exifIfdTag = null;
        TiffTagEntry gpsIfdTag = null;
        if (package.ExifIfdPackage.Count > 0)
        {
            exifIfdTag = new TiffTagEntry(TiffTagID.ExifIfd, TiffTagType.Long);
            ifd.GetTags().Add(exifIfdTag);
        }

        if (package.GpsPackage.Count > 0)
        {
            gpsIfdTag = new TiffTagEntry(TiffTagID.GpsIfd, TiffTagType.Long);
            ifd.GetTags().Add(gpsIfdTag);
        }

        var ifdPackages = new List<AlignedRecord>();

        // Data for IFD0 tags too large to sit inline starts right after IFD0; each such tag
        // advances the offset by its byte size.
        uint metadataStart = ifdStart + 8u + ifd0.Length;
        foreach (TiffTagEntry tag in ifd0.CurrentOffset.GetTags())
        {
            if (tag.IsExternal())
            {
                TiffTagPayload xfaTag = new TiffTagPayload(metadataStart, tag.GetByteSize(), ifd0, tag);
                xfaTag.SetPayload(tag.GetData());
                xfaTag.WriteContent(codec);
                ifdPackages.Add(xfaTag);
                metadataStart += tag.GetByteSize();
            }
        }

        if (exifIfdTag != null)
        {
            var ifd1 = WriteIfd(readerExif.CreateTagEntries(package.ExifIfdPackage.ToList()), stream, codec, ifd0, exifIfdTag, metadataStart);
            ifdPackages.Add(ifd1);
            // GPS data is placed after the Exif sub-IFD, so its start includes this length.
            metadataStart += ifd1.Length;
        }

        if (gpsIfdTag != null)
        {
            var ifd2 = WriteIfd(readerExif.CreateTagEntries(package.GpsPackage.ToList()), stream, codec, ifd0, gpsIfdTag, metadataStart);
            ifdPackages.Add(ifd2);
        }

        // A record at offset 0 built from the byte order comes ahead of IFD0 at offset 8.
        var packages = new List<AlignedRecord>() { new RawMetadataValue(ifdStart, ifd0, byteOrder), ifd0 };
        packages.AddRange(ifdPackages);
        // Records are sorted by ascending offset; equal offsets compare as 0.
        packages.Sort((p1, p2) => p1.Offset == p2.Offset ? 0 : (p1.Offset < p2.Offset ? -1 : 1));
        return new AttachmentSynchronizer(packages, codec);
    }

    private static MetadataEntry WriteIfd(TiffTagEntry[] tags, Stream stream, BinaryStreamCodec codec, TreeNode2 parent, TiffTagEntry pointerTag, uint ifdOffset)
    {
        // External values start right after the entry table, and each such tag's value offset is
        // set before the collection length is measured.
        uint dataOffset = ifdOffset + TiffValueHelper.GetEntrySize((ushort)tags.Length);
        foreach (TiffTagEntry tag in tags)
        {
            if (tag.IsExternal())
            {
                TiffValueHelper.WriteValueOffset(tag, codec, dataOffset);
                dataOffset += tag.GetByteSize();
            }
        }

        var collection = new TiffTagCollection(stream, codec, new List<TiffTagEntry>(tags));
        uint size = IfdReader.CalculateLength(ifdOffset, collection, codec);
        var entry = new MetadataEntry(ifdOffset, size, parent, pointerTag, collection);
        entry.Hidden = true;
        // The parent's pointer tag becomes a 4-byte value holding this sub-IFD's offset.
        pointerTag.SetByteSize(4u);
        pointerTag.SetValueBytesField(codec.GetBytes(ifdOffset));
        return entry;
    }
}
