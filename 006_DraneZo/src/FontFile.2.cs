using System.Collections.Generic;

/// <summary>
/// Represents a font read from a binary stream, together with its glyph, class index and metric tables.
/// </summary>
internal sealed class FontFile
{
    #region Fields

    private System.IO.Stream fontStream;

    private readonly BigEndianReader fontReader;
    private Dictionary<ushort, ushort> charMap = new Dictionary<ushort, ushort>();
    private ushort dataLength;
    private ushort headerWordCount;
    private ushort firstCode;
    private ushort lastCode;
    private ushort leftClassCount, rightClassCount, mixClassCount, extraClassCount, glyphMetricCount, advanceWidthCount, ligatureSetCount, metricCount;
    private int version;
    private int unitsPerEm;
    private int sampleCount;
    private readonly System.Collections.Generic.SortedDictionary<uint, CharInfo2> glyphs = new SortedDictionary<uint, CharInfo2>();
    private readonly System.Collections.Generic.SortedDictionary<byte, int> leftClassIndices = new SortedDictionary<byte, int>();
    private readonly System.Collections.Generic.SortedDictionary<byte, int> rightClassIndices = new SortedDictionary<byte, int>();
    private readonly System.Collections.Generic.SortedDictionary<byte, int> mixClassIndices = new SortedDictionary<byte, int>();
    private readonly System.Collections.Generic.SortedDictionary<byte, int> extraClassIndices = new SortedDictionary<byte, int>();
    private readonly System.Collections.Generic.SortedDictionary<ushort, SegmentFlags> glyphMetrics = new SortedDictionary<ushort, SegmentFlags>();
    private readonly System.Collections.Generic.SortedDictionary<ushort, int> advanceWidths = new SortedDictionary<ushort, int>();
    private readonly System.Collections.Generic.SortedDictionary<byte, LigatureRecord> ligatureSets = new SortedDictionary<byte, LigatureRecord>();
    private readonly System.Collections.Generic.SortedDictionary<int, int> metricValues = new SortedDictionary<int, int>();

    private ushort fallbackIndex = System.UInt16.MaxValue;
    private char defaultChar = new char();
    private int scaledSize;
    private int negativeOffset;
    private int divisor;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="FontFile"/> class.
    /// </summary>
    /// <param name="initialize">Whether default values are set.</param>
    internal FontFile(bool initialize)
    {
        // false keeps the field defaults: fallback MaxValue, defaultChar '\0' and empty tables.
        // The stream constructor relies on this.
        if (!initialize)
            return;
        // firstCode 1 with lastCode 0 is an empty range. Metrics 1 to 7 are set to 0 so that
        // GetMetric1 to GetMetric7 do not throw.
        this.firstCode = 1;
        this.fallbackIndex = 0;
        this.defaultChar = (char)0x100;
        for (byte i = 1; i <= 7; i++)
            this.metricValues[(int)i] = 0;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FontFile"/> class and reads the table sizes.
    /// </summary>
    /// <param name="stream">The stream to read the data from.</param>
    internal FontFile(System.IO.Stream stream)
        : this(false)
    {
        this.fontReader = new BigEndianReader(stream);
        this.dataLength = this.fontReader.beee();
        this.headerWordCount = this.fontReader.beee();
        this.firstCode = this.fontReader.beee();
        this.lastCode = this.fontReader.beee();
        // firstCode may equal lastCode+1, which means an empty range. For example, 256 and 255
        // pass this check and become 1..0 below, so codes stay within a byte.
        if (this.firstCode > this.lastCode + 1 || this.lastCode > 255)
            throw new FontFormatException();
        if (this.firstCode > 255)
        {
            this.firstCode = 1;
            this.lastCode = 0;
        }
        this.leftClassCount = this.fontReader.beee();
        this.rightClassCount = this.fontReader.beee();
        this.mixClassCount = this.fontReader.beee();
        this.extraClassCount = this.fontReader.beee();
        this.glyphMetricCount = this.fontReader.beee();
        this.advanceWidthCount = this.fontReader.beee();
        this.ligatureSetCount = this.fontReader.beee();
        this.metricCount = this.fontReader.beee();
        // The glyph term is 0 for an empty range, so the sum still holds.
        if (this.dataLength != 6 + this.headerWordCount + (this.lastCode - this.firstCode + 1) + this.leftClassCount + this.rightClassCount + this.mixClassCount + this.extraClassCount + this.glyphMetricCount + this.advanceWidthCount + this.ligatureSetCount + this.metricCount)
            throw new FontFormatException();
        // Each of the four class tables must hold at least one entry.
        if (this.leftClassCount == 0 || this.rightClassCount == 0 || this.mixClassCount == 0 || this.extraClassCount == 0)
            throw new FontFormatException();
        // After this step dataLength counts only the tables that follow the header.
        this.dataLength -= (ushort)(6 + this.headerWordCount);
        // Metrics missing up to the seventh are counted because ReadMetricTable fills them with 0.
        // For example, metricCount 4 adds 3.
        if (this.metricCount < 7)
            this.dataLength += (ushort)(7 - this.metricCount);
    }


    #endregion

    #region Fields
    /// <summary>
    /// One shared instance; a SetMetricValue call on it is seen by every user.
    /// </summary>
    internal static readonly FontFile EmptyInstance = new FontFile(true);
    #endregion

    #region Methods

    /// <summary>
    /// Reads the header values.
    /// </summary>
    /// <param name="reader">The reader to read the data from.</param>
    /// <param name="metrics">The metrics to fill.</param>
    internal void ReadHeader(BinaryDataReader reader, FieldInfo2 metrics)
    {
        // The order of the reads fixes the layout. The fourth integer is read and dropped, and the
        // code values are cut to 16 bits.
        this.version = reader.ReadInt32();
        this.sampleCount = reader.ReadInt32();
        this.unitsPerEm = reader.ReadInt32();
        reader.ReadInt32();
        metrics.bhca(reader.ReadInt32());
        metrics.bhcc(reader.ReadInt32());
        metrics.bhbs(reader.ReadUtf8String());
        metrics.bhbu(reader.ReadUtf8String());
        this.firstCode = (ushort)reader.ReadUInt32();
        this.lastCode = (ushort)reader.ReadUInt32();
        // ReadGlyphs keyed the glyphs from 0; they move up to start at firstCode.
        var restored = new SortedDictionary<uint, CharInfo2>(this.glyphs);
        this.glyphs.Clear();
        foreach (var pair in restored)
            this.glyphs.Add(this.firstCode + pair.Key, pair.Value);
        metrics.bhbw(reader.ReadPlacement());
        this.fallbackIndex = reader.ReadShort();
        this.defaultChar = (char)reader.ReadShort();
        metrics.bhce((char)reader.ReadShort());
    }

    /// <summary>
    /// Returns the font stream.
    /// </summary>
    /// <returns>The font stream.</returns>
    internal System.IO.Stream GetStream()
    {
        return this.fontStream;
    }

    /// <summary>
    /// Returns the sample count.
    /// </summary>
    /// <returns>The sample count.</returns>
    internal int GetSampleCount()
    {
        return (int)this.sampleCount;
    }

    /// <summary>
    /// Returns the version.
    /// </summary>
    /// <returns>The version.</returns>
    internal int GetVersion()
    {
        return (int)this.version;
    }

    /// <summary>
    /// Returns the units per em.
    /// </summary>
    /// <returns>The units per em.</returns>
    internal int GetUnitsPerEm()
    {
        return (int)this.unitsPerEm;
    }

    /// <summary>
    /// Returns the number of metric values.
    /// </summary>
    /// <returns>The number of metric values.</returns>
    internal int GetMetricCount()
    {
        return this.metricValues.Count;
    }

    /// <summary>
    /// Returns the fallback index, or 0 if it is out of range.
    /// </summary>
    /// <returns>The fallback index.</returns>
    internal ushort GetFallbackIndex()
    {
        // glyphMetricCount is set only by the stream constructor. Fonts built with FontFile(bool)
        // and ReadHeader always return 0 here.
        if (this.fallbackIndex >= this.glyphMetricCount)
            return 0;
        return this.fallbackIndex;
    }

    /// <summary>
    /// Returns the default character.
    /// </summary>
    /// <returns>The default character.</returns>
    internal char GetDefaultChar()
    {
        return this.defaultChar;
    }

    /// <summary>
    /// Returns the data length.
    /// </summary>
    /// <returns>The data length.</returns>
    internal ushort GetDataLength()
    {
        return this.dataLength;
    }

    /// <summary>
    /// Returns the first character code.
    /// </summary>
    /// <returns>The first character code.</returns>
    internal uint GetFirstCode()
    {
        return this.firstCode;
    }

    /// <summary>
    /// Returns the last character code.
    /// </summary>
    /// <returns>The last character code.</returns>
    internal uint GetLastCode()
    {
        return this.lastCode;
    }

    /// <summary>
    /// Returns the first metric value.
    /// </summary>
    /// <returns>The first metric value.</returns>
    internal int GetMetric1()
    {
        // GetMetric1 to GetMetric7 throw KeyNotFoundException for a missing key. Load and
        // FontFile(true) fill keys 1 to 7, while ReadMetricValues fills only up to its count.
        return this.metricValues[1];
    }

    /// <summary>
    /// Returns the second metric value.
    /// </summary>
    /// <returns>The second metric value.</returns>
    internal int GetMetric2()
    {
        return this.metricValues[2];
    }

    /// <summary>
    /// Returns the third metric value.
    /// </summary>
    /// <returns>The third metric value.</returns>
    internal int GetMetric3()
    {
        return this.metricValues[3];
    }

    /// <summary>
    /// Returns the fourth metric value.
    /// </summary>
    /// <returns>The fourth metric value.</returns>
    internal int GetMetric4()
    {
        return this.metricValues[4];
    }

    /// <summary>
    /// Returns the fifth metric value.
    /// </summary>
    /// <returns>The fifth metric value.</returns>
    internal int GetMetric5()
    {
        return this.metricValues[5];
    }

    /// <summary>
    /// Returns the sixth metric value.
    /// </summary>
    /// <returns>The sixth metric value.</returns>
    internal int GetMetric6()
    {
        return this.metricValues[6];
    }

    /// <summary>
    /// Returns the seventh metric value.
    /// </summary>
    /// <returns>The seventh metric value.</returns>
    internal int GetMetric7()
    {
        return this.metricValues[7];
    }

    /// <summary>
    /// Reads and checks all tables.
    /// </summary>
    /// <param name="fontSize">The font size.</param>
    internal void Load(int fontSize)
    {
        // The order follows the data layout and the dependencies between steps. ReadScaling sets
        // sampleCount and moves past the header words. ReadGlyphTable must run before any
        // CheckDrawableChar call. ReadClassIndices sets the numbers that every later
        // ReadScaledValue uses.
        this.ReadScaling(fontSize);
        this.ReadGlyphTable();
        this.ReadClassIndices();
        this.ReadGlyphMetricTable();
        this.ReadLigatureSetTable();
        this.ReadMetricTable();
    }

    /// <summary>
    /// Reads the header words and calculates the sample count for the given font size.
    /// </summary>
    /// <param name="fontSize">The font size.</param>
    private void ReadScaling(int fontSize)
    {
        long position;
        int value;

        // At least two header words are needed, because two are read below.
        if (this.headerWordCount < 2)
            throw new FontFormatException();
        position = this.fontReader.beea().Position;
        this.version = this.fontReader.beeb();
        value = this.fontReader.beej();
        value = (value << 8) + this.fontReader.beej();
        value = (value << 8) + this.fontReader.beej();
        // The result is the four bytes read as a 32-bit value and shifted right by 4. For example,
        // 00 A0 00 00 gives 0xA0000 = 655360. The result is never negative, and it must be at
        // least 65536, so the raw value must be at least 0x100000.
        this.unitsPerEm = value * 16 + this.fontReader.beej() / 16;
        if (this.unitsPerEm < 65536)
            throw new FontFormatException();

        bool overflow = false;
        int remainder = 0;
        // -1000 keeps unitsPerEm unchanged, and zero or a positive value is used as given. Any
        // other negative value is scaled through MulWide with -fontSize and 1000.
        this.sampleCount = fontSize == -1000 ? this.unitsPerEm : fontSize >= 0 ? fontSize : SafeIntMath.MulWide(this.unitsPerEm, -fontSize, 1000, ref overflow, ref remainder);
        // The seek is relative to the saved start, so header words after the first two are
        // skipped. Each header word is 4 bytes.
        this.fontReader.beea().Position = position + this.headerWordCount * 4;
    }

    /// <summary>
    /// Checks if the character code is in the font's range.
    /// </summary>
    /// <param name="code">The character code.</param>
    private void CheckCharCode(byte code)
    {
        if (code >= this.firstCode && code <= this.lastCode)
            return;
        throw new FontFormatException();
    }

    /// <summary>
    /// Reads the glyph table.
    /// </summary>
    private void ReadGlyphTable()
    {
        for (uint i = this.firstCode; i <= this.lastCode; i++)
        {
            CharInfo2 info;

            info = CharInfo2.byon(new byte[] { this.fontReader.beej(), this.fontReader.beej(), this.fontReader.beej(), this.fontReader.beej() });
            info.byny((char)i);
            if (info.bynz() > this.leftClassCount || info.byob() > this.rightClassCount || info.byod() > this.mixClassCount || info.byof() > this.extraClassCount)
                throw new FontFormatException();
            // For LigTag the byoj value must index the glyph metrics, and for ExtTag the ligature
            // sets. For ListTag it is another character code.
            switch (info.byoh())
            {
                case TagKind.LigTag:
                    if (info.byoj() >= this.glyphMetricCount)
                        throw new FontFormatException();
                    break;

                case TagKind.ExtTag:
                    if (info.byoj() >= this.ligatureSetCount)
                        throw new FontFormatException();
                    break;

                case TagKind.ListTag:
                    byte next = info.byoj();

                    this.CheckCharCode(next);
                    bool leftList = false;
                    // Only codes already read are followed. A chain that comes back to the current
                    // code without meeting a non-list entry is a cycle and is rejected. For
                    // example, if 65 lists 70 and then 70 lists 65, reading 70 goes to 65 and back
                    // to 70, which throws.
                    while (next < i)
                    {
                        if (this.glyphs[next].byoh() != TagKind.ListTag)
                        {
                            leftList = true;
                            break;
                        }
                        next = this.glyphs[next].byoj();
                    }
                    if (!leftList && next == i)
                        throw new FontFormatException();
                    break;
            }
            // Glyphs are keyed by character code, so the keys run from firstCode to lastCode.
            this.glyphs[i] = info;
        }
    }

    /// <summary>
    /// Reads 4 bytes and scales them to an integer.
    /// </summary>
    /// <returns>The scaled value.</returns>
    private int ReadScaledValue()
    {
        byte sign = this.fontReader.beej();
        byte high = this.fontReader.beej();
        byte middle = this.fontReader.beej();
        // The division runs in stages so that each product stays small. With sampleCount 655360
        // the divisor is 16. Bytes 00 10 00 00 give 16*655360/16 = 655360, and bytes FF F0 00 00
        // give 9830400 - 10485760 = -655360.
        int value = ((this.fontReader.beej() * this.scaledSize / 256 + middle * this.scaledSize) / 256 + high * this.scaledSize) / this.divisor;
        if (sign == 0)
            return value;
        if (sign == 255)
            return value - this.negativeOffset;
        throw new FontFormatException();
    }

    /// <summary>
    /// Calculates the numbers used by ReadScaledValue and reads the class index tables.
    /// </summary>
    private void ReadClassIndices()
    {
        this.negativeOffset = 16;
        this.scaledSize = (int)this.sampleCount;
        // Halving keeps scaledSize below 0x800000, so a byte times scaledSize stays under 2^31 in
        // ReadScaledValue. Each halving doubles negativeOffset, and the divisor shrinks by the
        // same factor, so results do not change. For example, 0x1000000 halves twice to 0x400000,
        // giving offset 64 and divisor 4.
        while (this.scaledSize >= 0x800000)
        {
            this.scaledSize /= 2;
            this.negativeOffset *= 2;
        }
        // With no halving the divisor is 16 and negativeOffset becomes 16*scaledSize. That amount
        // is subtracted when the sign byte is 255.
        this.divisor = 256 / this.negativeOffset;
        this.negativeOffset *= this.scaledSize;
        for (int i = 0; i < this.leftClassCount; i++)
            this.leftClassIndices[(byte)i] = this.ReadScaledValue();
        for (int i = 0; i < this.rightClassCount; i++)
            this.rightClassIndices[(byte)i] = this.ReadScaledValue();
        for (int i = 0; i < this.mixClassCount; i++)
            this.mixClassIndices[(byte)i] = this.ReadScaledValue();
        for (int i = 0; i < this.extraClassCount; i++)
            this.extraClassIndices[(byte)i] = this.ReadScaledValue();
    }

    /// <summary>
    /// Checks that the character code is in range and refers to a drawable glyph.
    /// </summary>
    /// <param name="code">The character code.</param>
    private void CheckDrawableChar(byte code)
    {
        this.CheckCharCode(code);
        if (!this.glyphs[code].byol())
            throw new FontFormatException();
    }

    /// <summary>
    /// Reads the glyph metrics and the advance widths.
    /// </summary>
    private void ReadGlyphMetricTable()
    {
        ushort i;
        SegmentFlags metric = null;
        // Reset before the scan. 0x7FFF means no fallback, and GetFallbackIndex maps it to 0 when
        // the table has at most 0x7FFF entries. 0x100 means no default, because it is outside the
        // byte range.
        this.fallbackIndex = 0x7FFF;
        this.defaultChar = (char)0x100;
        for (i = 0; i < this.glyphMetricCount; i++)
        {
            metric = new SegmentFlags();
            this.glyphMetrics[i] = metric;
            metric.SetFlagOne(this.fontReader.beej());
            metric.SetFlagTwo(this.fontReader.beej());
            metric.SetFlagThree(this.fontReader.beej());
            metric.SetFlagFour(this.fontReader.beej());
            if (metric.GetFlagOne() > 128)
            {
                // The third and fourth bytes form an index that must be below the entry count. For
                // example, 01 02 gives 258.
                if (256 * metric.GetFlagThree() + metric.GetFlagFour() >= this.glyphMetricCount)
                    throw new FontFormatException();
                if (metric.GetFlagOne() == 255 && i == 0)
                    this.defaultChar = (char)metric.GetFlagTwo();
            }
            else
            {
                // defaultChar stays 0x100 unless entry 0 set it, and a byte never equals 0x100. In
                // that case every second byte must be drawable. Entry 0 must be read first because
                // the entries after it compare against it.
                if (metric.GetFlagTwo() != this.defaultChar)
                    this.CheckDrawableChar(metric.GetFlagTwo());
                // When the third byte is below 128, the fourth byte is a character code. Otherwise
                // 256*(third-128)+fourth must index the advance widths. For example, 0x81 0x02
                // gives 258.
                if (metric.GetFlagThree() < 128)
                    this.CheckDrawableChar(metric.GetFlagFour());
                else if (256 * (metric.GetFlagThree() - 128) + metric.GetFlagFour() >= this.advanceWidthCount)
                    throw new FontFormatException();
                // A first byte below 128 points to entry i+first+1, which must exist. A first byte
                // of exactly 128 is not checked here.
                if (metric.GetFlagOne() < 128 && i + metric.GetFlagOne() + 1 >= this.glyphMetricCount)
                    throw new FontFormatException();
            }
        }

        // Only the last entry decides the fallback, and its index was already checked to be below
        // the count. metric is null when the table is empty, and then 0x7FFF stays.
        if (metric != null && metric.GetFlagOne() == 255)
            this.fallbackIndex = (ushort)(256 * metric.GetFlagThree() + metric.GetFlagFour());
        // Advance widths follow the glyph metrics in the data. They need the scaling numbers that
        // ReadClassIndices set up.
        for (i = 0; i < this.advanceWidthCount; i++)
            this.advanceWidths[i] = this.ReadScaledValue();
    }

    /// <summary>
    /// Reads the ligature sets.
    /// </summary>
    private void ReadLigatureSetTable()
    {
        for (int i = 0; i < this.ligatureSetCount; i++)
        {
            LigatureRecord record;

            record = new LigatureRecord();
            this.ligatureSets[(byte)i] = record;
            record.akky(this.fontReader.beej());
            if (record.akkx() != 0)
                this.CheckDrawableChar(record.akkx());
            record.akla(this.fontReader.beej());
            if (record.akkz() != 0)
                this.CheckDrawableChar(record.akkz());
            record.aklc(this.fontReader.beej());
            if (record.aklb() != 0)
                this.CheckDrawableChar(record.aklb());
            record.akle(this.fontReader.beej());
            // The fourth byte is always checked. Each of the first three is checked only when it
            // is nonzero.
            this.CheckDrawableChar(record.akld());
        }
    }

    /// <summary>
    /// Reads the metric values; missing ones up to the seventh are set to 0.
    /// </summary>
    private void ReadMetricTable()
    {
        for (int i = 1; i <= this.metricCount; i++)
        {
            if (i > 1)
                this.metricValues[(int)i] = this.ReadScaledValue();
            else
            {
                int value;

                value = this.fontReader.beej();
                if (value > 127)
                    value -= 256;
                value = (value << 8) + this.fontReader.beej();
                value = (value << 8) + this.fontReader.beej();
                // The first metric is signed and not scaled: the 32-bit value shifted right by 4.
                // For example, FF F0 00 00 gives -65536. All later metrics are scaled.
                this.metricValues[1] = value * 16 + this.fontReader.beej() / 16;
            }
        }
        for (int i = this.metricCount + 1; i <= 7; i++)
            this.metricValues[i] = 0;
    }

    /// <summary>
    /// Returns the glyph for the given character code.
    /// </summary>
    /// <param name="code">The character code.</param>
    /// <returns>The glyph, or the default glyph if none exists.</returns>
    internal CharInfo2 FindGlyph(uint code)
    {
        CharInfo2 info;
        if (this.glyphs.TryGetValue(code, out info))
            return info;
        return CharInfo2.bynp;
    }

    /// <summary>
    /// Returns the left class index value for the given index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>The value, or 0 if none exists.</returns>
    internal int GetLeftClassIndex(byte index)
    {
        int value;
        if (this.leftClassIndices.TryGetValue(index, out value))
            return value;
        return 0;
    }

    /// <summary>
    /// Returns the right class index value for the given index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>The value, or 0 if none exists.</returns>
    internal int GetRightClassIndex(byte index)
    {
        int value;
        if (this.rightClassIndices.TryGetValue(index, out value))
            return value;
        return 0;
    }

    /// <summary>
    /// Returns the mix class index value for the given index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>The value, or 0 if none exists.</returns>
    internal int GetMixClassIndex(byte index)
    {
        int value;
        if (this.mixClassIndices.TryGetValue(index, out value))
            return value;
        return 0;
    }

    /// <summary>
    /// Returns the extra class index value for the given index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>The value, or 0 if none exists.</returns>
    internal int GetExtraClassIndex(byte index)
    {
        int value;
        if (this.extraClassIndices.TryGetValue(index, out value))
            return value;
        return 0;
    }

    /// <summary>
    /// Returns the metric value for the given key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns>The value, or 0 if none exists.</returns>
    internal int GetMetricValue(int key)
    {
        int value;
        if (this.metricValues.TryGetValue(key, out value))
            return value;
        return 0;
    }

    /// <summary>
    /// Adds the key or replaces its value.
    /// </summary>
    internal void SetMetricValue(int key, int value)
    {
        this.metricValues[key] = value;
    }

    /// <summary>
    /// Returns the glyph metric for the given index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>The glyph metric.</returns>
    internal SegmentFlags GetGlyphMetric(ushort index)
    {
        return this.glyphMetrics[index];
    }

    /// <summary>
    /// Returns the advance width referred to by the given metric.
    /// </summary>
    /// <param name="metric">The metric.</param>
    /// <returns>The advance width.</returns>
    internal int GetAdvanceWidth(SegmentFlags metric)
    {
        return this.advanceWidths[(ushort)(256 * (metric.GetFlagThree() - 128) + metric.GetFlagFour())];
    }

    /// <summary>
    /// Returns the ligature set for the given index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>The ligature set.</returns>
    internal LigatureRecord GetLigatureSet(byte index)
    {
        return this.ligatureSets[index];
    }

    /// <summary>
    /// Copies the font stream and the character map from another font.
    /// </summary>
    /// <param name="other">The font to copy from.</param>
    internal void CopyFrom(FontFile other)
    {
        // Both references are shared, not copied, so later charMap additions appear in both fonts.
        this.fontStream = other.fontStream;
        this.charMap = other.charMap;
    }

    /// <summary>
    /// Sets the font stream and rebuilds the font and the character map.
    /// </summary>
    /// <param name="stream">The font file content.</param>
    internal void LoadStream(System.IO.Stream stream)
    {
        this.fontStream = stream;
        this.RebuildFont();
    }

    private void RebuildFont()
    {
        int code;
        FontFile2 sourceFont;
        int nextCode;
        int index;
        Version2 glyphVersion;
        
        // The search for free codes starts just past the range. For example, with lastCode 127 the
        // search starts at 128, U+0080 to U+009F are skipped by char.IsControl, and the first
        // lookup is at U+00A0.
        nextCode = (ushort)(this.lastCode + 1);
        this.fontStream.Position = 0;
        FontFile2 subsetFont;
        var length = this.fontStream.Length;
        byte[] data = new byte[length];
        this.fontStream.Read(data, 0, data.Length);
        var source = new FontFile3(FontFormat2.TTF, new ByteArraySource2(data));
        sourceFont = (FontFile2)new FontParser3().__n0be15fcf8c067a840c9fa6bb(source);
        subsetFont = FontSubsetter.CreateFont(sourceFont);
        subsetFont.__n2b4c2905951a8ac0c67caecf().__nf220a668104f335a91748415(sourceFont.__n2b4c2905951a8ac0c67caecf().__n4b4cbbf07e12d4c97fccf92d());
        Glyph glyph;
        Glyph[] sourceGlyphs;
        var glyphIndexMap = new System.Collections.Generic.Dictionary<long, ushort>();
        for (sourceGlyphs = sourceFont.__n728919b6263ef60465cdc25c(), index = 0; index < sourceGlyphs.Length; index++)
        {
            glyphVersion = (Version2)sourceGlyphs[index];
            // Glyph id 0 keeps index 0, and every other glyph gets the index cgue returns.
            if (glyphVersion.GetValue() == 0u)
                glyphIndexMap.Add((long)glyphVersion.GetValue(), 0);
            else
            {
                GlyphMetrics metrics = sourceFont.__n7fe438af5a3c804bfdec2caf(glyphVersion);
                ushort newIndex = subsetFont.cgue(metrics);
                glyphIndexMap.Add((long)glyphVersion.GetValue(), newIndex);
            }
        }
        for (code = (int)this.firstCode; code <= this.lastCode; code++)
        {
            char mappedChar = (char)code;
            // Only codes 0 to 31 and 127 are moved.
            if (code <= 31 || code == 127)
            {
                glyph = null;
                // The loop ends at the first non-control code whose lookup returns the zero glyph.
                // Over control codes glyph keeps its previous value. nextCode is shared across
                // iterations, so each remapped code gets a different target.
                while (glyph == null || !glyph.Equals(Version2.GetZero()))
                {
                    if (!char.IsControl((char)nextCode))
                        glyph = sourceFont.__nba98e4fe8b82839c65d66a26().__n2074a69addb30b4098975e34((ushort)nextCode);
                    nextCode++;
                }
                mappedChar = (char)(nextCode - 1);
                // Add throws ArgumentException if the code is already mapped. A map that already
                // holds these codes, for example one shared through CopyFrom, makes this throw.
                this.charMap.Add((ushort)code, (ushort)mappedChar);
            }
            Version2 charVersion = (Version2)sourceFont.__nba98e4fe8b82839c65d66a26().__n2074a69addb30b4098975e34((ushort)code);
            ushort targetIndex = glyphIndexMap[(long)charVersion.GetValue()];
            // The glyph of the original code is entered under mappedChar, which differs from the
            // code only for remapped codes.
            subsetFont.__nba98e4fe8b82839c65d66a26().__n6c04551140b4a8a87170a6d6(targetIndex, mappedChar);
        }
        // The rebuilt font replaces the stream that was passed to LoadStream.
        this.fontStream = new System.IO.MemoryStream();
        subsetFont.__nc5d92b3d009a72596504da34(this.fontStream);
    }

    /// <summary>
    /// Returns the character that replaces the given one in the rebuilt font.
    /// </summary>
    /// <param name="c">The character to map.</param>
    /// <returns>The mapped character, or the given one if it is not remapped.</returns>
    internal char MapChar(char c)
    {
        ushort mapped;
        // Codes that were not remapped come back unchanged.
        if (this.charMap.TryGetValue(c, out mapped))
            return (char)mapped;
        return c;
    }

    /// <summary>
    /// Writes the glyph table.
    /// </summary>
    /// <param name="writer">The writer to write the data to.</param>
    internal void WriteGlyphs(RecordWriter3 writer)
    {
        writer.WriteInt32(this.glyphs.Count);
        foreach (uint key in this.glyphs.Keys)
            writer.WriteBytes(CharInfo2.byom(this.glyphs[key]));
    }

    /// <summary>
    /// Reads the glyph table.
    /// </summary>
    /// <param name="reader">The reader to read the data from.</param>
    internal void ReadGlyphs(BinaryDataReader reader)
    {
        int count;

        // Keys are rebuilt from 0, as the header with firstCode is read later; ReadHeader moves
        // them up to the first character code.
        count = reader.ReadInt32();
        for (uint j = 0; j < count; j++)
            this.glyphs.Add(j, CharInfo2.byon(reader.ReadBytes(4)));
    }

    /// <summary>
    /// Writes the left class index table.
    /// </summary>
    /// <param name="writer">The writer to write the data to.</param>
    internal void WriteLeftClassIndex(RecordWriter3 writer)
    {
        // The count is a single byte, so this form holds at most 255 entries.
        writer.WriteByte((byte)this.leftClassIndices.Count);
        foreach (byte key in this.leftClassIndices.Keys)
            writer.WriteInt32(this.leftClassIndices[key]);
    }

    /// <summary>
    /// Reads the left class index table.
    /// </summary>
    /// <param name="reader">The reader to read the data from.</param>
    internal void ReadLeftClassIndex(BinaryDataReader reader)
    {
        int count;

        count = reader.ReadByte();
        for (ushort j = 0; j < count; j++)
            this.leftClassIndices.Add((byte)j, reader.ReadInt32());
    }

    /// <summary>
    /// Writes the right class index table.
    /// </summary>
    /// <param name="writer">The writer to write the data to.</param>
    internal void WriteRightClassIndex(RecordWriter3 writer)
    {
        writer.WriteByte((byte)this.rightClassIndices.Count);
        foreach (byte key in this.rightClassIndices.Keys)
            writer.WriteInt32(this.rightClassIndices[key]);
    }

    /// <summary>
    /// Reads the right class index table.
    /// </summary>
    /// <param name="reader">The reader to read the data from.</param>
    internal void ReadRightClassIndex(BinaryDataReader reader)
    {
        int count;

        count = reader.ReadByte();
        for (ushort j = 0; j < count; j++)
            this.rightClassIndices.Add((byte)j, reader.ReadInt32());
    }

    /// <summary>
    /// Writes the mix class index table.
    /// </summary>
    /// <param name="writer">The writer to write the data to.</param>
    internal void WriteMixClassIndex(RecordWriter3 writer)
    {
        writer.WriteByte((byte)this.mixClassIndices.Count);
        foreach (byte key in this.mixClassIndices.Keys)
            writer.WriteInt32(this.mixClassIndices[key]);
    }

    /// <summary>
    /// Reads the mix class index table.
    /// </summary>
    /// <param name="reader">The reader to read the data from.</param>
    internal void ReadMixClassIndex(BinaryDataReader reader)
    {
        int count;

        count = reader.ReadByte();
        for (ushort j = 0; j < count; j++)
            this.mixClassIndices.Add((byte)j, reader.ReadInt32());
    }

    /// <summary>
    /// Writes the extra class index table.
    /// </summary>
    /// <param name="writer">The writer to write the data to.</param>
    internal void WriteExtraClassIndex(RecordWriter3 writer)
    {
        writer.WriteByte((byte)this.extraClassIndices.Count);
        foreach (byte key in this.extraClassIndices.Keys)
            writer.WriteInt32(this.extraClassIndices[key]);
    }

    /// <summary>
    /// Reads the extra class index table.
    /// </summary>
    /// <param name="reader">The reader to read the data from.</param>
    internal void ReadExtraClassIndex(BinaryDataReader reader)
    {
        int count;

        count = reader.ReadByte();
        for (ushort j = 0; j < count; j++)
            this.extraClassIndices.Add((byte)j, reader.ReadInt32());
    }

    /// <summary>
    /// Writes the glyph metrics table.
    /// </summary>
    /// <param name="writer">The writer to write the data to.</param>
    internal void WriteGlyphMetrics(RecordWriter3 writer)
    {
        // The count is 16 bits.
        writer.WriteUInt16((ushort)this.glyphMetrics.Count);
        foreach (ushort key in this.glyphMetrics.Keys)
        {
            SegmentFlags metric = this.glyphMetrics[key];
            writer.WriteBytes(new byte[] { metric.GetFlagOne(), metric.GetFlagTwo(), metric.GetFlagThree(), metric.GetFlagFour() });
        }
    }

    /// <summary>
    /// Reads the glyph metrics table.
    /// </summary>
    /// <param name="reader">The reader to read the data from.</param>
    internal void ReadGlyphMetrics(BinaryDataReader reader)
    {
        byte[] bytes;
        uint index;
        SegmentFlags metric;
        int count;

        count = reader.ReadUInt16();
        for (index = 0; index < count; index++)
        {
            bytes = reader.ReadBytes(4);
            metric = new SegmentFlags();
            metric.SetFlagOne(bytes[0]);
            metric.SetFlagTwo(bytes[1]);
            metric.SetFlagThree(bytes[2]);
            metric.SetFlagFour(bytes[3]);
            this.glyphMetrics.Add((ushort)index, metric);
        }
    }

    /// <summary>
    /// Writes the advance widths table.
    /// </summary>
    /// <param name="writer">The writer to write the data to.</param>
    internal void WriteAdvanceWidths(RecordWriter3 writer)
    {
        writer.WriteUInt16((ushort)this.advanceWidths.Count);
        foreach (ushort key in this.advanceWidths.Keys)
            writer.WriteInt32(this.advanceWidths[key]);
    }

    /// <summary>
    /// Reads the advance widths table.
    /// </summary>
    /// <param name="reader">The reader to read the data from.</param>
    internal void ReadAdvanceWidths(BinaryDataReader reader)
    {
        int count;

        count = (int)reader.ReadUInt16();
        for (uint j = 0; j < count; j++)
            this.advanceWidths.Add((ushort)j, reader.ReadInt32());
    }

    /// <summary>
    /// Writes the ligature sets table.
    /// </summary>
    /// <param name="writer">The writer to write the data to.</param>
    internal void WriteLigatureSets(RecordWriter3 writer)
    {
        writer.WriteByte((byte)this.ligatureSets.Count);
        foreach (byte key in this.ligatureSets.Keys)
        {
            LigatureRecord record = this.ligatureSets[key];
            writer.WriteBytes(new byte[] { record.akkx(), record.akkz(), record.aklb(), record.akld() });
        }
    }

    /// <summary>
    /// Reads the ligature sets table.
    /// </summary>
    /// <param name="reader">The reader to read the data from.</param>
    internal void ReadLigatureSets(BinaryDataReader reader)
    {
        byte[] bytes;

        ushort i;
        int count = reader.ReadByte();
        i = 0;
        while (i < count)
        {
            bytes = reader.ReadBytes(4);
            LigatureRecord record = new LigatureRecord();
            record.akky(bytes[0]);
            record.akla(bytes[1]);
            record.aklc(bytes[2]);
            record.akle(bytes[3]);
            this.ligatureSets.Add((byte)i, record);
            i++;
        }
    }

    /// <summary>
    /// Writes the metric values table.
    /// </summary>
    /// <param name="writer">The writer to write the data to.</param>
    internal void WriteMetricValues(RecordWriter3 writer)
    {
        writer.WriteInt32(this.metricValues.Count);
        foreach (int key in this.metricValues.Keys)
            writer.WriteInt32(this.metricValues[key]);
    }

    /// <summary>
    /// Reads the metric values table.
    /// </summary>
    /// <param name="reader">The reader to read the data from.</param>
    internal void ReadMetricValues(BinaryDataReader reader)
    {
        int count;

        count = reader.ReadInt32();
        // Keys start at 1 to match Load and GetMetric1 to GetMetric7. Like the other Read methods,
        // this uses Add, which throws if a key already exists, so the table must be empty first.
        for (int i = 1; i <= count; i++)
            this.metricValues.Add(i, reader.ReadInt32());
    }
    #endregion
}
