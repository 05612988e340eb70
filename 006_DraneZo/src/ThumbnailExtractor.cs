/*
 * Copies the raw strip bytes of the first image directory in a TIFF-style stream to an output
 * stream. The header read picks a little-endian BinaryReader or the big-endian qdy reader; the
 * directory scan collects image length, rows per strip, strip offsets and strip byte counts; the
 * copy loop then walks the strips in order. Nothing is written when the byte-order mark is
 * unrecognised or any of the four tags is missing.
 */
using System;
using System.Drawing.Imaging;
using System.IO;

internal sealed class ThumbnailExtractor
{
    private BinaryReader littleEndianReader;
    private qdy bigEndianReader;
    private Stream source;
    private int imageLength = -1;
    private bool hasImageLength;
    private int rowsPerStrip = -1;
    private bool hasRowsPerStrip;
    private int[] stripOffsets;
    private bool hasStripOffsets;
    private int[] stripByteCounts;
    private bool hasStripByteCounts;
    private bool isLittleEndian;

    internal static void ExtractThumbnail(Stream input, Stream output)
    {
        var extractor = new ThumbnailExtractor();
        var inputStream = input;
        var outputStream = output;
        extractor.Extract(inputStream, outputStream);
    }

    private void Extract(Stream input, Stream output)
    {
        this.source = input;
        this.source.Position = 0L;
        if (this.ReadHeader())
        {
            this.ReadDirectory();
            if (this.HasRequiredTags())
            {
                var remainingRows = this.imageLength;
                var strip = 0;
                // A rows-per-strip of zero or less means one strip covers the whole image.
                // Example: length 100 with 30 rows per strip counts 100, 70, 40, 10 and stops at
                // -20, so four strips are copied, or fewer if either array is shorter.
                var rowsInStrip = this.rowsPerStrip > 0 ? this.rowsPerStrip : this.imageLength;
                var stripCount = Math.Min(this.stripOffsets.Length, this.stripByteCounts.Length);
                while (remainingRows > 0 && strip < stripCount)
                {
                    this.source.Position = this.stripOffsets[strip];
                    // Near the end of the stream fewer bytes may come back, so the Write length is
                    // capped to what was actually read.
                    var data = this.isLittleEndian ? this.littleEndianReader.ReadBytes(this.stripByteCounts[strip]) : this.bigEndianReader.eoev(this.stripByteCounts[strip]);
                    output.Write(data, 0, Math.Min(data.Length, this.stripByteCounts[strip]));
                    strip++;
                    remainingRows -= rowsInStrip;
                }
            }
        }
    }

    private bool ReadHeader()
    {
        this.littleEndianReader = new BinaryReader(this.source);
        // The first two bytes choose the byte order: 18761 keeps the little-endian BinaryReader,
        // 19789 swaps in the big-endian reader, and any other value makes Extract stop.
        var byteOrder = this.littleEndianReader.ReadInt16();
        bool recognized;
        if (byteOrder == 18761)
        {
            this.isLittleEndian = true;
            recognized = true;
        }
        else if (byteOrder == 19789)
        {
            this.bigEndianReader = new qdy(this.source);
            this.littleEndianReader = null;
            this.isLittleEndian = false;
            recognized = true;
        }
        else
        {
            recognized = false;
        }
        return recognized;
    }

    private void ReadDirectory()
    {
        // The directory offset is read from byte 4, after the two-byte mark and a further two-byte
        // field that is skipped here.
        this.source.Position = 4L;
        var entry = new hpf();
        var directoryOffset = this.isLittleEndian ? this.littleEndianReader.ReadInt32() : this.bigEndianReader.eoel();
        this.source.Position = directoryOffset;
        var entryCount = this.isLittleEndian ? this.littleEndianReader.ReadInt16() : this.bigEndianReader.eoeo();
        if (entryCount <= 0)
        {
            return;
        }
        var index = 0;
        // The do-while reads at least one entry, reusing the same entry object, and ends once all
        // four tags are found, after entryCount entries, or at the end of the stream. Tags outside
        // the switch are ignored.
        do
        {
            index++;
            if (this.isLittleEndian)
            {
                entry.cble(this.littleEndianReader);
            }
            else
            {
                entry.cblf(this.bigEndianReader);
            }
            switch (entry.cbli())
            {
                case eth.bkdh:
                    var lengthValues = this.ReadValues(entry);
                    // Only the first value is kept for the image length and for rows per strip.
                    this.imageLength = lengthValues[0];
                    this.hasImageLength = true;
                    break;
                case eth.bkdi:
                    var rowValues = this.ReadValues(entry);
                    this.rowsPerStrip = rowValues[0];
                    this.hasRowsPerStrip = true;
                    break;
                case eth.bkdj:
                    this.stripOffsets = this.ReadValues(entry);
                    this.hasStripOffsets = true;
                    break;
                case eth.bkdk:
                    this.stripByteCounts = this.ReadValues(entry);
                    this.hasStripByteCounts = true;
                    break;
            }
        }
        while (!this.HasRequiredTags() && index < entryCount && this.source.Position < this.source.Length);
    }

    private bool HasRequiredTags()
    {
        return this.hasImageLength && this.hasRowsPerStrip && this.hasStripOffsets && this.hasStripByteCounts;
    }

    private int[] ReadValues(hpf entry)
    {
        if (IsInline(entry))
        {
            return ReadInlineValue(entry);
        }

        return this.ReadOffsetValues(entry);
    }

    private static bool IsInline(hpf entry)
    {
        // A single value of one of the three handled integer types is taken straight from the
        // entry's value field; anything else is read from the offset that field holds.
        return entry.cblh() == 1 && (entry.cblj() == uuj.dajl || entry.cblj() == uuj.dajn || entry.cblj() == uuj.dajo);
    }

    private static int[] ReadInlineValue(hpf entry)
    {
        int[] values = new[] { entry.cblg() };
        return values;
    }

    private int[] ReadOffsetValues(hpf entry)
    {
        // The position is saved and restored so the directory scan resumes at the next entry.
        // Value types outside the three handled cases leave zeros in the array.
        var savedPosition = this.source.Position;
        this.source.Position = entry.cblg();
        var values = new int[entry.cblh()];
        for (var index = 0; index < entry.cblh(); index++)
        {
            switch (entry.cblj())
            {
                case uuj.dajn:
                    values[index] = this.isLittleEndian ? this.littleEndianReader.ReadInt16() : this.bigEndianReader.eoeo();
                    break;
                case uuj.dajo:
                    values[index] = this.isLittleEndian ? this.littleEndianReader.ReadInt32() : this.bigEndianReader.eoel();
                    break;
                case uuj.dajl:
                    values[index] = this.isLittleEndian ? this.littleEndianReader.ReadByte() : this.bigEndianReader.eoeu();
                    break;
            }
        }
        this.source.Position = savedPosition;
        return values;
    }
}
