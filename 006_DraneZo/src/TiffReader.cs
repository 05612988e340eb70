/*
 * Copies the raw strip bytes of the first image directory in a TIFF stream into another stream
 * without decoding pixels. Extract creates a reader and calls CopyStrips, which rewinds the source
 * and has ReadHeader choose the byte order and the matching reader. ReadDirectory then records the
 * image length, rows per strip, strip offsets and strip byte counts. Every later read goes through
 * the reader that ReadHeader chose, so ReadHeader must run first. Strips are then written in order
 * while rows remain.
 */
using System;
using System.IO;

internal sealed class TiffReader {
    private BinaryReader reader;
    private BinaryStreamReader bigEndianReader;
    private Stream stream;
    private bool hasImageLength;
    private bool hasRowsPerStrip;
    private int[] stripOffsets;
    private bool hasStripOffsets;
    private int[] stripByteCounts;
    private bool hasStripByteCounts;
    private bool isLittleEndian;
    /// <summary>
    /// Stays -1 until the ImageLength tag supplies a value; the has-flags, not this value, show
    /// whether a tag was seen.
    /// </summary>
    private int imageLength = -1;
    private int rowsPerStrip = -1;
    public TiffReader() {
    }
    internal static void Extract(Stream source, Stream target) {
        var tiffReader = new TiffReader();
        tiffReader.CopyStrips(source, target);
    }
    private void CopyStrips(Stream source, Stream target) {
        stream = source;
        // The byte-order mark sits at the start, so the source is rewound even if it was read
        // before.
        stream.Position = 0;
        if (ReadHeader()) {
            ReadDirectory();
            if (HasRequiredTags()) {
                // Each copied strip takes rowsPerStrip rows off this count. With 100 rows and 32
                // per strip, strips 0 to 3 are copied (100, 68, 36 and 4 rows left) and the loop
                // ends at -28; the array lengths also bound it.
                var remaining = imageLength;
                var index = 0;
                while (remaining > 0 && index < stripOffsets.Length && index < stripByteCounts.Length) {
                    var offset = stripOffsets[index];
                    var byteCount = stripByteCounts[index];
                    // A bad offset ends the whole copy rather than skipping that one strip.
                    if (offset < 0 || byteCount < 0 || offset > stream.Length) {
                        break;
                    }
                    stream.Position = offset;
                    // Clips the read at the stream end: offset 900 with 200 bytes in a 1000-byte
                    // stream reads 100 bytes.
                    var length = (int) Math.Min(byteCount, stream.Length - offset);
                    var data = isLittleEndian ? reader.ReadBytes(length) : bigEndianReader.ReadBytes(length);
                    target.Write(data, 0, data.Length);
                    index++;
                    remaining -= rowsPerStrip;
                }
            }
        }
    }
    private bool ReadHeader() {
        reader = new BinaryReader(stream);
        // BinaryReader reads little-endian, but both TIFF marks, "II" and "MM", repeat one byte,
        // so either mark reads the same way.
        var byteOrder = reader.ReadInt16();
        bool result;
        if (byteOrder == 0x4949) {
            isLittleEndian = true;
            result = true;
        } else if (byteOrder == 0x4D4D) {
            bigEndianReader = new BinaryStreamReader(stream);
            // From here only bigEndianReader is usable; every later read checks isLittleEndian to
            // choose the reader.
            reader = null;
            isLittleEndian = false;
            result = true;
        } else {
            result = false;
        }
        return result;
    }
    /// <summary>
    /// The first directory offset is read as a 32-bit value at byte 4. An offset outside the
    /// stream leaves every tag unset, so CopyStrips then copies nothing.
    /// </summary>
    private void ReadDirectory() {
        stream.Position = 4;
        RecordHeader7 entry;
        int count;
        int[] values;
        int offset = isLittleEndian ? reader.ReadInt32() : bigEndianReader.ReadInt32();
        if (offset < 0 || offset > stream.Length) {
            return;
        }
        stream.Position = offset;
        entry = new RecordHeader7();
        int entryCount = isLittleEndian ? reader.ReadInt16() : bigEndianReader.ReadInt16();
        // A count of zero or less ends the scan with no tags recorded.
        if (entryCount <= 0) {
            return;
        }
        count = 0;
        // Stops as soon as all four required tags are found, when entryCount entries have
        // been read, or at the end of the stream.
        do {
            count++;
            if (isLittleEndian) {
                entry.ReadFromBinary(reader);
            } else {
                entry.ReadFromSource(bigEndianReader);
            }
            switch (entry.GetKind()) {
            case TagId.ImageLength:
                values = ReadValues(entry);
                if (values.Length > 0) {
                    imageLength = values[0];
                    hasImageLength = true;
                }
                break;
            case TagId.RowsPerStrip:
                values = ReadValues(entry);
                if (values.Length > 0) {
                    rowsPerStrip = values[0];
                    hasRowsPerStrip = true;
                }
                break;
            case TagId.StripOffsets:
                // The tag counts as found even if ReadValues returns an empty array, and the strip
                // loop then runs zero times.
                stripOffsets = ReadValues(entry);
                hasStripOffsets = true;
                break;
            case TagId.StripByteCounts:
                stripByteCounts = ReadValues(entry);
                hasStripByteCounts = true;
                break;
            }
        } while (!HasRequiredTags() && count < entryCount && stream.Position < stream.Length);
    }
    private bool HasRequiredTags() {
        return hasImageLength && hasRowsPerStrip && hasStripOffsets && hasStripByteCounts;
    }
    private int[] ReadValues(RecordHeader7 entry) {
        if (IsSingleInlineValue(entry)) {
            return ReadInlineValue(entry);
        }
        return ReadValuesAtOffset(entry);
    }
    private static bool IsSingleInlineValue(RecordHeader7 entry) {
        var code = entry.GetCode();
        if (code == DataType2.Byte || code == DataType2.Short || code == DataType2.Long) {
            // For these types GetOffset holds the value count, and a single value is stored in the
            // entry itself, where GetLength returns it.
            return entry.GetOffset() == 1;
        }
        return false;
    }
    private static int[] ReadInlineValue(RecordHeader7 entry) {
        var values = new int[1];
        values[0] = entry.GetLength();
        return values;
    }
    private int[] ReadValuesAtOffset(RecordHeader7 entry) {
        // Saved and restored at the end so the directory loop resumes at the next entry.
        var position = stream.Position;
        var start = entry.GetLength();
        var count = entry.GetOffset();
        if (start < 0 || start > stream.Length || count < 0) {
            return new int[0];
        }
        stream.Position = start;
        // Caps the count by the bytes remaining, so a corrupt count cannot allocate a huge array.
        // The cap divides the remaining bytes by the size of one value.
        var size = entry.GetCode() == DataType2.Long ? 4 : entry.GetCode() == DataType2.Short ? 2 : 1;
        // For example, 1000 Long values with 400 bytes left after start become 100 values.
        count = (int) Math.Min(count, (stream.Length - start) / size);
        var values = new int[count];
        for (var index = 0; index < count; index++) {
            switch (entry.GetCode()) {
            case DataType2.Short:
                // Masking makes Short values unsigned, so a raw -1 becomes 65535.
                values[index] = (isLittleEndian ? reader.ReadInt16() : bigEndianReader.ReadInt16()) & 0xFFFF;
                continue;
            case DataType2.Long:
                values[index] = isLittleEndian ? reader.ReadInt32() : bigEndianReader.ReadInt32();
                continue;
            case DataType2.Byte:
                // Byte breaks out to the read below, while the other cases continue. Types other
                // than these three leave zeros and do not advance the stream.
                break;
            default:
                continue;
            }
            values[index] = isLittleEndian ? reader.ReadByte() : bigEndianReader.ReadByte();
        }
        stream.Position = position;
        return values;
    }
}
