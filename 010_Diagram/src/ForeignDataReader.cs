/*
 * Fills a ForeignData object from the bytes of one segment plus a header found among sibling
 * shapes. Execute2 first fixes the foreign type from that header. The header comes from the
 * Foreign section's data if one exists, otherwise from the VersionFour section's data after its
 * first 236 bytes. Execute2 then sets Value according to the type. Bitmaps also record compression
 * details, and metafiles record mapping mode and extents, each read from fixed header offsets. Ink
 * data is parsed into path groups when possible. A type still Undefined at the end triggers the
 * no-argument advd call.
 */
using System;

internal sealed class ForeignDataReader : ExecutableStep {
    private Aspose.Diagram.ForeignData foreignData;
    private byte[] data;
    private ShapeList4 shapes;

    /// <summary>
    /// The segment's bytes are fetched once here. That same array is later stored as Value or
    /// parsed as ink.
    /// </summary>
    public ForeignDataReader(Aspose.Diagram.ForeignData foreignData, BlockSegment segment, ShapeList4 shapes) : base(foreignData.adva()) {
        this.foreignData = foreignData;
        data = segment.GetData();
        this.shapes = shapes;
    }

    protected override void Execute2() {
        ReadType();
        AssignValue();
    }

    private void ReadType() {
        BlockSegment foreign = shapes.FindShapeOfKind(VisioSectionType.Foreign);
        if (foreign != null) {
            ReadHeader(foreign.GetData());
            return;
        }

        // Any exception here is swallowed and leaves ForeignType as it was. That includes a
        // negative array size when the section is shorter than 236 bytes, and an index error when
        // the header is too short for ReadHeader.
        try {
            BlockSegment versionFour = shapes.FindShapeOfKind(VisioSectionType.VersionFour);
            if (versionFour != null) {
                int offset = 236;
                byte[] header = new byte[versionFour.GetData().Length - offset];
                Array.Copy(versionFour.GetData(), offset, header, 0, versionFour.GetData().Length - offset);
                ReadHeader(header);
            }
        } catch (Exception) {
        }
    }

    private void ReadHeader(byte[] header) {
        // Byte 36 selects the type: 1 is bitmap, 3 is metafile, 4 is enhanced metafile and 8 is
        // ink. A 2, or any other value, leaves ForeignType unchanged.
        int kind = header[36];
        switch (kind) {
        case 1:
            ReadBitmapInfo(header);
            return;
        case 3:
            ReadMetafileInfo(header, Aspose.Diagram.ForeignType.Metafile);
            return;
        case 4:
            ReadMetafileInfo(header, Aspose.Diagram.ForeignType.EnhMetafile);
            return;
        case 8:
            foreignData.ForeignType = Aspose.Diagram.ForeignType.Ink;
            return;
        case 2:
            return;
        }
    }

    private void ReadBitmapInfo(byte[] header) {
        foreignData.ForeignType = Aspose.Diagram.ForeignType.Bitmap;
        // Compression level is a double read from offset 41, and compression type is the single
        // byte at offset 49.
        foreignData.CompressionLevel = BinaryConverter.ReadDoubleValue(header, 41);
        foreignData.CompressionType = (Aspose.Diagram.CompressionType)header[49];
    }

    private void ReadMetafileInfo(byte[] header, Aspose.Diagram.ForeignType type) {
        foreignData.ForeignType = type;
        // Mapping mode and the two extents are consecutive 16-bit values at offsets 38, 40 and 42.
        foreignData.MappingMode = BinaryConverter.ReadInt16(header, 38);
        foreignData.ExtentX = BinaryConverter.ReadInt16(header, 40);
        foreignData.ExtentY = BinaryConverter.ReadInt16(header, 42);
    }

    private void AssignValue() {
        // Only uncompressed bitmaps go through conversion. Compressed bitmaps fall through to the
        // last branch and keep the raw bytes.
        if (foreignData.ForeignType == Aspose.Diagram.ForeignType.Bitmap && foreignData.CompressionType == Aspose.Diagram.CompressionType.No) {
            ConvertBitmap();
        } else if (foreignData.ForeignType == Aspose.Diagram.ForeignType.Ink) {
            // If ink parsing throws, the paths are not set but the raw data still becomes Value.
            try {
                VisioReader reader = new VisioReader(new System.IO.MemoryStream(data));
                PathGroup paths = reader.ReadDocument();
                foreignData.advd(paths);
                foreignData.Value = data;
            } catch (Exception) {
                foreignData.Value = data;
            }
        } else {
            foreignData.Value = data;
        }

        // This check runs after Value is assigned, whichever branch ran above.
        if (foreignData.ForeignType == Aspose.Diagram.ForeignType.Undefined) {
            foreignData.advd();
        }
    }

    private void ConvertBitmap() {
        // With no bytes, Value is left untouched and keeps whatever it held before.
        if (data.Length == 0) {
            return;
        }

        byte[] image = ImageFormatDetector.ReadWmfWithHeader(data);
        foreignData.Value = image;
    }
}
