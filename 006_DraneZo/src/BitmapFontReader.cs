/*
 * Parses a big-endian font metric stream into per-character glyph records and into scaled
 * dimension, entry, code, block and level tables, checking each cross-reference as it goes. The
 * Stream constructor reads twelve 16-bit counts and checks that they add up to the declared
 * length. Load then reads the remaining sections in stream order, and its later checks rely on
 * tables filled by earlier steps. Paired Write and Read methods save and restore the tables.
 * Attach rebuilds a TrueType font so control codes move to free character slots, and MapChar
 * reports those moves.
 */
#nullable disable
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Security.Cryptography;

internal sealed class BitmapFontReader
{
    private System.IO.Stream fontStream;
    private readonly ReaderAdapter reader;
    /// <summary>
    /// Declared total length in 4-byte words. After construction it holds only the sections past
    /// the header, plus padding for absent level slots, and GetVersion returns it.
    /// </summary>
    private ushort wordCount;
    private ushort headerLength;
    private ushort firstChar;
    private ushort lastChar;
    private ushort widthCount;
    private ushort heightCount;
    private ushort depthCount;
    private ushort offsetCount;
    private ushort entryCount;
    private ushort codeCount;
    private ushort blockCount;
    private ushort levelCount;
    private int checksum;
    private int designSize;
    private int scaledSize;
    /// <summary>
    /// fillChar starts at 0x100, which no entry byte can equal, so the comparison in LoadEntries
    /// only skips a glyph check after entry 0 has set it.
    /// </summary>
    private ushort fillIndex;
    private char fillChar;
    /// <summary>
    /// Maps each control code replaced in RebuildFont to its substitute; CopyFrom shares this
    /// instance between readers.
    /// </summary>
    private System.Collections.Generic.Dictionary<ushort, ushort> charMap = new System.Collections.Generic.Dictionary<ushort, ushort>();
    /// <summary>
    /// After Load the keys run from firstChar to lastChar; the sorted order is what WriteGlyphs
    /// writes in.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<uint, PackedFlags3> glyphs = new System.Collections.Generic.SortedDictionary<uint, PackedFlags3>();
    /// <summary>
    /// Dimension tables are keyed by their 0-based position in the stream, and GetWidth and its
    /// siblings return 0 for an absent index.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<byte, int> widths = new System.Collections.Generic.SortedDictionary<byte, int>();
    private System.Collections.Generic.SortedDictionary<byte, int> heights = new System.Collections.Generic.SortedDictionary<byte, int>();
    private System.Collections.Generic.SortedDictionary<byte, int> depths = new System.Collections.Generic.SortedDictionary<byte, int>();
    private System.Collections.Generic.SortedDictionary<byte, int> offsets = new System.Collections.Generic.SortedDictionary<byte, int>();
    private System.Collections.Generic.SortedDictionary<ushort, PackedFlags2> entries = new System.Collections.Generic.SortedDictionary<ushort, PackedFlags2>();
    private System.Collections.Generic.SortedDictionary<ushort, int> codes = new System.Collections.Generic.SortedDictionary<ushort, int>();
    private System.Collections.Generic.SortedDictionary<byte, FlagBlock> blocks = new System.Collections.Generic.SortedDictionary<byte, FlagBlock>();
    /// <summary>
    /// Keys 1 to 7 (more if levelCount exceeds 7). Level 1 holds an unscaled value and the others
    /// hold scaled values.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<int, int> levels = new System.Collections.Generic.SortedDictionary<int, int>();
    /// <summary>
    /// Set by LoadDimensions and reused by every later ReadScaled call, so LoadDimensions must run
    /// before LoadEntries and LoadLevels.
    /// </summary>
    private int scaleBase;
    private int scaleOffset;
    private int scaleDivisor;
    /// <summary>
    /// With true this builds an empty instance: firstChar 1 above lastChar 0 makes the character
    /// range empty, and levels 1 to 7 are zero. With false every field stays at its default for the
    /// Stream constructor.
    /// </summary>
    internal BitmapFontReader(bool initialize)
    {
        if (!initialize)
        {
            return;
        }
        firstChar = 1;
        fillIndex = 0;
        fillChar = '\u0100';
        byte level = 1;
        while (level <= 7)
        {
            levels[level] = 0;
            level++;
        }
    }

    /// <summary>
    /// Reads the preamble's twelve 16-bit counts and validates them. Load later continues from the
    /// stream position left here.
    /// </summary>
    internal BitmapFontReader(Stream stream)
        : this(false)
    {
        reader = new ReaderAdapter(stream);
        wordCount = reader.ReadBigEndianUInt16();
        headerLength = reader.ReadBigEndianUInt16();
        firstChar = reader.ReadBigEndianUInt16();
        lastChar = reader.ReadBigEndianUInt16();
        // The range may be empty (firstChar = lastChar + 1) but not reversed any further, and
        // codes stop at 255.
        if (firstChar > lastChar + 1 || lastChar > 255)
        {
            throw new EntryOverflowException();
        }
        // Only firstChar 256 with lastChar 255 gets here; that empty range becomes 1..0, so loops
        // over it still run zero times.
        if (firstChar > 255)
        {
            firstChar = 1;
            lastChar = 0;
        }

        widthCount = reader.ReadBigEndianUInt16();
        heightCount = reader.ReadBigEndianUInt16();
        depthCount = reader.ReadBigEndianUInt16();
        offsetCount = reader.ReadBigEndianUInt16();
        entryCount = reader.ReadBigEndianUInt16();
        codeCount = reader.ReadBigEndianUInt16();
        blockCount = reader.ReadBigEndianUInt16();
        levelCount = reader.ReadBigEndianUInt16();
        // Every section length must add up to the total. For example, headerLength 18, codes
        // 0..127 and other counts totalling 200 require 6 + 18 + 128 + 200 = 352.
        if (wordCount != 6 + headerLength + (lastChar - firstChar + 1) + widthCount + heightCount + depthCount + offsetCount + entryCount + codeCount + blockCount + levelCount)
        {
            throw new EntryOverflowException();
        }
        // The four dimension tables must each hold at least one value.
        if (widthCount == 0 || heightCount == 0 || depthCount == 0 || offsetCount == 0)
        {
            throw new EntryOverflowException();
        }
        // For example, 352 − 24 leaves 328; a levelCount of 5 adds the 2 slots LoadLevels
        // zero-fills, giving 330.
        wordCount = (ushort)(wordCount - (6 + headerLength));
        if (levelCount < 7)
        {
            wordCount = (ushort)(wordCount + (7 - levelCount));
        }
    }

    /// <summary>
    /// Shared empty instance, whose character range is empty and whose seven levels all read 0.
    /// </summary>
    internal static BitmapFontReader Empty = new BitmapFontReader(true);
    /// <summary>
    /// Reads header fields in a fixed order, keeping the sizes and checksum and passing the range,
    /// labels, table style and marker to the cursor. The Int32 after designSize is read and dropped
    /// so the reader stays aligned.
    /// </summary>
    internal void ReadHeader(ResourceReader2 source, SourceCursor cursor)
    {
        checksum = source.ReadInt32();
        scaledSize = source.ReadInt32();
        designSize = source.ReadInt32();
        source.ReadInt32();
        cursor.SetStartIndex(source.ReadInt32());
        cursor.SetEndIndex(source.ReadInt32());
        cursor.SetLabel(source.ReadUtf8String());
        cursor.SetText(source.ReadUtf8String());
        // Stored as 32-bit values and truncated to 16 bits here.
        firstChar = (ushort)source.ReadUInt32();
        lastChar = (ushort)source.ReadUInt32();
        // ReadGlyphs keyed the glyphs from 0; they move up to start at firstChar, the first code
        // WriteGlyphs wrote.
        if (firstChar != 0 && glyphs.Count != 0)
        {
            var restored = glyphs;
            glyphs = new System.Collections.Generic.SortedDictionary<uint, PackedFlags3>();
            foreach (var pair in restored)
            {
                glyphs.Add(firstChar + pair.Key, pair.Value);
            }
        }
        cursor.SetTableStyle(source.ReadDescriptor());
        fillIndex = source.ReadUInt16Value();
        fillChar = (char)source.ReadUInt16Value();
        cursor.SetMarker((char)source.ReadUInt16Value());
    }

    internal Stream GetStream()
    {
        System.IO.Stream stream = fontStream;
        return stream;
    }

    /// <summary>
    /// Returns the size fixed by LoadHeader or restored by ReadHeader, in the same fixed-point
    /// units as designSize.
    /// </summary>
    internal int GetRate()
    {
        int rate = scaledSize;
        return rate;
    }

    /// <summary>
    /// Returns the first header word, read as the checksum.
    /// </summary>
    internal int GetTimestamp()
    {
        int timestamp = checksum;
        return timestamp;
    }

    internal int GetRawRate()
    {
        int rate = designSize;
        return rate;
    }

    /// <summary>
    /// Counts the stored level keys: 7 after Load or the true constructor, unless levelCount or
    /// SetLevel added more.
    /// </summary>
    internal int GetLevelCount()
    {
        int count = levels.Count;
        return count;
    }

    /// <summary>
    /// Falls back to 0 when fillIndex lies outside the entry table. LoadEntries starts it at 32767,
    /// so unless the last entry sets it, a table of up to 32767 entries yields 0.
    /// </summary>
    internal ushort GetFillIndex()
    {
        ushort index = fillIndex < entryCount ? fillIndex : (ushort)0;
        return index;
    }

    internal char GetFillChar()
    {
        char value = fillChar;
        return value;
    }

    internal ushort GetVersion()
    {
        ushort version = wordCount;
        return version;
    }

    internal uint GetFirstChar()
    {
        uint value = firstChar;
        return value;
    }

    internal uint GetLastChar()
    {
        uint value = lastChar;
        return value;
    }

    /// <summary>
    /// GetLevel1 through GetLevel7 use the indexer, so each throws KeyNotFoundException when its
    /// level is absent, whereas GetLevel returns 0.
    /// </summary>
    internal int GetLevel1()
    {
        int value = levels[1];
        return value;
    }

    internal int GetLevel2()
    {
        int value = levels[2];
        return value;
    }

    internal int GetLevel3()
    {
        int value = levels[3];
        return value;
    }

    internal int GetLevel4()
    {
        int value = levels[4];
        return value;
    }

    internal int GetLevel5()
    {
        int value = levels[5];
        return value;
    }

    internal int GetLevel6()
    {
        int value = levels[6];
        return value;
    }

    internal int GetLevel7()
    {
        int value = levels[7];
        return value;
    }

    /// <summary>
    /// Reads the sections in stream order. The order also matters for the checks: entry and block
    /// checks look up glyphs, and codes and levels use the scale set by LoadDimensions.
    /// </summary>
    internal void Load(int size)
    {
        LoadHeader(size);
        LoadGlyphs();
        LoadDimensions();
        LoadEntries();
        LoadBlocks();
        LoadLevels();
    }

    private void LoadHeader(int size)
    {
        // The header must hold at least the checksum word and the design-size word.
        if (headerLength < 2)
        {
            throw new EntryOverflowException();
        }
        long position = reader.GetBaseStream().Position;
        checksum = reader.ReadBigEndianInt32();
        // The design size is a 32-bit word with 20 fraction bits, and shifting it right by four
        // leaves 16 fraction bits. For example, bytes 00 A0 00 00 give 0xA000 * 16 = 655360, which
        // is 10.0.
        int value = reader.ReadByte();
        value = (value << 8) + reader.ReadByte();
        value = (value << 8) + reader.ReadByte();
        designSize = (value * 16) + (reader.ReadByte() / 16);
        // Design sizes below 1.0 are rejected.
        if (designSize < 65536)
        {
            throw new EntryOverflowException();
        }
        bool overflow = false;
        int remainder = 0;
        // A size of -1000 keeps the design size, and a non-negative size is used as given. Any
        // other negative size goes to FixedPointMath.ScaleAndDivide with designSize, -size and
        // 1000.
        scaledSize = (size == -1000 ? designSize : (size >= 0 ? size : FixedPointMath.ScaleAndDivide(designSize, -size, 1000, ref overflow, ref remainder)));
        // Seeks past the remaining header words, so the glyph records come next whatever header
        // length is declared.
        reader.GetBaseStream().Position = position + (headerLength * 4);
    }

    /// <summary>
    /// Throws for any code outside firstChar..lastChar.
    /// </summary>
    private void CheckChar(byte code)
    {
        if (code < firstChar || code > lastChar)
        {
            throw new EntryOverflowException();
        }
    }

    /// <summary>
    /// Reads one 4-byte record per code from firstChar to lastChar and stores it under that code
    /// after checking its indexes.
    /// </summary>
    private void LoadGlyphs()
    {
        for (uint code = firstChar; code <= lastChar; code++)
        {
            byte[] data = new byte[4]
            {
                reader.ReadByte(),
                reader.ReadByte(),
                reader.ReadByte(),
                reader.ReadByte()
            };
            PackedFlags3 glyph = PackedFlags3.FromBytes(data);
            glyph.SetKind((char)code);
            // The indexes must stay below the table counts; the loaders below fill
            // only indexes 0 to count - 1.
            if (glyph.GetFlags() >= widthCount || glyph.GetMajor() >= heightCount || glyph.GetMinor() >= depthCount || glyph.GetLevel() >= offsetCount)
            {
                throw new EntryOverflowException();
            }
            // The extra byte is checked against the table that the glyph's mode refers to.
            switch (glyph.GetMode())
            {
                case TagKind2.LigTag:
                    if (glyph.GetExtra() >= entryCount)
                    {
                        throw new EntryOverflowException();
                    }
                    break;
                case TagKind2.ExtTag:
                    if (glyph.GetExtra() >= blockCount)
                    {
                        throw new EntryOverflowException();
                    }
                    break;
                case TagKind2.ListTag:
                    {
                        // The extra byte links to another code. The chain is walked through
                        // earlier codes, which are already stored, and coming back to this code
                        // means a cycle. For example, 65 linking to 65 throws at once, and so does
                        // 66 linking to 65 when 65 links back to 66.
                        byte next = glyph.GetExtra();
                        CheckChar(next);
                        bool broken = false;
                        // A link to a later code ends the walk, because that code is not stored
                        // yet; it is checked when its own record is read.
                        while (next < code)
                        {
                            if (glyphs[next].GetMode() != TagKind2.ListTag)
                            {
                                broken = true;
                                break;
                            }

                            next = glyphs[next].GetExtra();
                        }

                        if (!broken && next == code)
                        {
                            throw new EntryOverflowException();
                        }

                        break;
                    }
            }
            glyphs[code] = glyph;
        }
    }

    /// <summary>
    /// Reads a 4-byte fixed-point value with 20 fraction bits and multiplies it by the scaled size.
    /// The product is built byte by byte so that no step overflows an int. The first byte is the
    /// sign and must be 0 or 255.
    /// </summary>
    private int ReadScaled()
    {
        byte sign = reader.ReadByte();
        int value;
        byte high = reader.ReadByte();
        byte middle = reader.ReadByte();
        byte low = reader.ReadByte();
        // Example with scaledSize 655360 (10.0): scaleBase is 655360, the divisor 16 and
        // scaleOffset 10485760. Bytes 00 10 00 00 (1.0) give 16 * 655360 / 16 = 655360, which is
        // 10.0. Bytes FF F0 00 00 (−1.0) give 9830400 − 10485760 = −655360.
        value = ((low * scaleBase / 256 + middle * scaleBase) / 256 + high * scaleBase) / scaleDivisor;
        switch (sign)
        {
            case 0:
                return value;
            case byte.MaxValue:
                return value - scaleOffset;
            default:
                throw new EntryOverflowException();
        }
    }

    private void LoadDimensions()
    {
        scaleOffset = 16;
        // Halving the base until it is below 2^23 keeps high * scaleBase within an int. Each
        // halving doubles scaleOffset, so the divisor shrinks to match.
        for (scaleBase = scaledSize; scaleBase >= 8388608; scaleBase /= 2)
        {
            scaleOffset *= 2;
        }

        scaleDivisor = 256 / scaleOffset;
        scaleOffset *= scaleBase;
        // Each table is keyed 0 to count − 1 in stream order.
        for (ushort index = 0; index < widthCount; index = (ushort)(index + 1))
        {
            widths[(byte)index] = ReadScaled();
        }

        for (ushort index = 0; index < heightCount; index = (ushort)(index + 1))
        {
            heights[(byte)index] = ReadScaled();
        }

        for (ushort index = 0; index < depthCount; index = (ushort)(index + 1))
        {
            depths[(byte)index] = ReadScaled();
        }

        for (ushort index = 0; index < offsetCount; index = (ushort)(index + 1))
        {
            offsets[(byte)index] = ReadScaled();
        }
    }

    /// <summary>
    /// Requires the code to be in range and its stored glyph to report HasFlags. It relies on
    /// LoadGlyphs having stored the whole range.
    /// </summary>
    private void CheckGlyph(byte code)
    {
        CheckChar(code);
        if (!glyphs[code].HasFlags())
        {
            throw new EntryOverflowException();
        }
    }

    /// <summary>
    /// Reads entryCount 4-byte entries, checking each according to its first byte, then reads
    /// codeCount scaled values into the codes table.
    /// </summary>
    private void LoadEntries()
    {
        fillIndex = 32767;
        fillChar = '\u0100';
        PackedFlags2 entry = null;
        for (ushort index = 0; index < entryCount; index = (ushort)(index + 1))
        {
            entry = new PackedFlags2();
            entries[index] = entry;
            entry.SetFirstByte(reader.ReadByte());
            entry.SetSecondByte(reader.ReadByte());
            entry.SetThirdByte(reader.ReadByte());
            entry.SetFourthByte(reader.ReadByte());
            if (entry.GetFirstByte() > 128)
            {
                // A first byte above 128 makes the last two bytes a 16-bit entry index. For
                // example, 01 2C gives 300, which needs more than 300 entries.
                if (256 * entry.GetThirdByte() + entry.GetFourthByte() >= entryCount)
                {
                    throw new EntryOverflowException();
                }

                if (entry.GetFirstByte() == byte.MaxValue && index == 0)
                {
                    fillChar = (char)entry.GetSecondByte();
                }
            }
            else
            {
                // Otherwise the second byte names a glyph unless it equals fillChar. A third byte
                // below 128 makes the fourth byte a glyph; otherwise (third − 128) * 256 + fourth
                // indexes the codes table, which is the same index GetCode uses.
                if (entry.GetSecondByte() != fillChar)
                {
                    CheckGlyph(entry.GetSecondByte());
                }

                if (entry.GetThirdByte() < 128)
                {
                    CheckGlyph(entry.GetFourthByte());
                }
                else if (256 * (entry.GetThirdByte() - 128) + entry.GetFourthByte() >= codeCount)
                {
                    throw new EntryOverflowException();
                }

                // A first byte below 128 is a forward step, and index + step + 1 must stay inside
                // the table. For example, index 10 with step 3 needs at least 15 entries.
                if (entry.GetFirstByte() < 128 && index + entry.GetFirstByte() + 1 >= entryCount)
                {
                    throw new EntryOverflowException();
                }
            }
        }

        // Only the last entry read can set fillIndex, from its last two bytes; with no entries it
        // stays 32767.
        if (entry != null && entry.GetFirstByte() == byte.MaxValue)
        {
            fillIndex = (ushort)(256 * entry.GetThirdByte() + entry.GetFourthByte());
        }

        for (ushort index = 0; index < codeCount; index = (ushort)(index + 1))
        {
            codes[index] = ReadScaled();
        }
    }

    /// <summary>
    /// Each block holds four glyph codes. The first three may be 0 to mean none, but the fourth
    /// must always be a valid glyph.
    /// </summary>
    private void LoadBlocks()
    {
        for (ushort index = 0; index < blockCount; index = (ushort)(index + 1))
        {
            FlagBlock block = new FlagBlock();
            blocks[(byte)index] = block;
            block.SetFlagOne(reader.ReadByte());
            if (block.GetFlagOne() != 0)
            {
                CheckGlyph(block.GetFlagOne());
            }

            block.SetFlagTwo(reader.ReadByte());
            if (block.GetFlagTwo() != 0)
            {
                CheckGlyph(block.GetFlagTwo());
            }

            block.SetFlagThree(reader.ReadByte());
            if (block.GetFlagThree() != 0)
            {
                CheckGlyph(block.GetFlagThree());
            }

            block.SetFlagFour(reader.ReadByte());
            CheckGlyph(block.GetFlagFour());
        }
    }

    private void LoadLevels()
    {
        for (int level = 1; level <= levelCount; level++)
        {
            // Levels after the first are scaled like dimensions.
            if (level > 1)
            {
                levels[level] = ReadScaled();
                continue;
            }

            // Level 1 is not scaled: it is the signed word shifted to 16 fraction bits, with the
            // top byte sign-extended. For example, FF FF FF F0 stays −1 through the shifts and
            // ends as −16 + 15 = −1.
            int value = reader.ReadByte();
            if (value > 127)
            {
                value -= 256;
            }

            value = (value << 8) + reader.ReadByte();
            value = (value << 8) + reader.ReadByte();
            levels[1] = value * 16 + reader.ReadByte() / 16;
        }

        // Absent levels up to 7 read as 0, matching the padding the constructor added to
        // wordCount.
        for (int level = levelCount + 1; level <= 7; level++)
        {
            levels[level] = 0;
        }
    }

    /// <summary>
    /// Unknown codes yield PackedFlags3.Default instead of throwing.
    /// </summary>
    internal PackedFlags3 FindGlyph(uint code)
    {
        PackedFlags3 glyph;
        return (!glyphs.TryGetValue(code, out glyph)) ? PackedFlags3.Default : glyph;
    }

    internal int GetWidth(byte index)
    {
        widths.TryGetValue(index, out var value);
        return value;
    }

    internal int GetHeight(byte index)
    {
        heights.TryGetValue(index, out var value);
        return value;
    }

    internal int GetDepth(byte index)
    {
        depths.TryGetValue(index, out var value);
        return value;
    }

    internal int GetOffset(byte index)
    {
        offsets.TryGetValue(index, out var value);
        return value;
    }

    internal int GetLevel(int index)
    {
        levels.TryGetValue(index, out var value);
        return value;
    }

    internal void SetLevel(int index, int value)
    {
        // Adds or overwrites the level, so it can create keys beyond 7 that GetLevelCount then
        // counts.
        levels[index] = value;
    }

    /// <summary>
    /// Throws KeyNotFoundException for an absent index, as GetBlock does.
    /// </summary>
    internal PackedFlags2 GetEntry(ushort index)
    {
        return entries[index];
    }

    /// <summary>
    /// Meaningful only for entries whose third byte is 128 or more, whose index LoadEntries checked
    /// against codeCount.
    /// </summary>
    internal int GetCode(PackedFlags2 entry)
    {
        return codes[(ushort)(256 * (entry.GetThirdByte() - 128) + entry.GetFourthByte())];
    }

    internal FlagBlock GetBlock(byte index)
    {
        return blocks[index];
    }

    /// <summary>
    /// Shares the stream and the char map instance with other, so substitutes that either reader
    /// adds later show up in both.
    /// </summary>
    internal void CopyFrom(BitmapFontReader other)
    {
        this.fontStream = other.fontStream;
        this.charMap = other.charMap;
    }

    /// <summary>
    /// The stream must be seekable and readable, because RebuildFont rewinds it and reads it whole
    /// before replacing it.
    /// </summary>
    internal void Attach(Stream stream)
    {
        fontStream = stream;
        RebuildFont();
    }

    private void RebuildFont()
    {
        // Loads the stream as TrueType, copies every glyph shape into a new font, then re-encodes
        // firstChar..lastChar there. Substitute codes start just above the range and only move
        // upward, so each control code gets a different one.
        int nextCode = (ushort)(lastChar + 1);
        fontStream.Position = 0L;
        byte[] data = new byte[fontStream.Length];
        fontStream.Read(data, 0, data.Length);
        FontConverter2 converter = new FontConverter2();
        OpenTypeFont source = (OpenTypeFont)converter.Read(new FontFile2(FontFormat.TrueType, new ByteArrayStream2(data)));
        OpenTypeFont target = FontConverter.CreateFontFromSource(source);
        target.FontSet().SetName(source.FontSet().GetName());
        GlyphInfo[] items = source.GetItems();
        System.Collections.Generic.Dictionary<long, ushort> glyphIndexes = new System.Collections.Generic.Dictionary<long, ushort>();
        for (int index = 0; index < items.Length; index++)
        {
            SymbolKey key = (SymbolKey)(object)items[index];
            // Raw key 0 maps to target index 0 without copying a shape.
            if (key.GetRawValue() == 0)
            {
                glyphIndexes.Add(key.GetRawValue(), (ushort)0);
            }
            else
            {
                ShapeContainer shape = source.GetShape(key);
                ushort glyphIndex = target.AddGlyphRecord(shape);
                glyphIndexes.Add(key.GetRawValue(), glyphIndex);
            }
        }

        int code = firstChar;
        while (code <= lastChar)
        {
            char mapped = (char)code;
            // Codes 0 to 31 and 127 are moved to the first non-control code whose glyph equals the
            // empty key. For example, with lastChar 255 and code 256 free, code 1 maps to 256 and
            // code 2 scans from 257.
            if (code <= 31 || code == 127)
            {
                GlyphInfo glyph = null;
                while (true)
                {
                    if (!char.IsControl((char)nextCode))
                    {
                        glyph = source.Encoding().GetGlyph((ushort)nextCode);
                    }

                    nextCode++;
                    if (glyph != null && glyph.Equals(SymbolKey.GetEmpty()))
                    {
                        break;
                    }
                }

                mapped = (char)(nextCode - 1);
                charMap.Add((ushort)code, (ushort)mapped);
            }

            // The glyph is still the one the source encoding gives the original code; only the
            // character it is encoded under changes.
            SymbolKey codeKey = (SymbolKey)(object)source.Encoding().GetGlyph((ushort)code);
            ushort targetIndex = glyphIndexes[(long)codeKey.GetRawValue()];
            target.Encoding().SetMapping(targetIndex, mapped);
            code++;
        }

        // From here on fontStream is a new memory stream holding the saved target font.
        fontStream = new MemoryStream();
        target.Save(fontStream);
    }

    internal char MapChar(char value)
    {
        ushort mapped;
        // Returns the substitute RebuildFont chose for a control code, or the char unchanged.
        return ((!charMap.TryGetValue(value, out mapped)) ? value : ((char)mapped));
    }

    internal void WriteGlyphs(BinaryRecordWriter writer)
    {
        // Writes only the 4-byte records, without their keys, in ascending code order; ReadGlyphs
        // restores them by position.
        writer.WriteInt32(glyphs.Count);
        foreach (uint key in glyphs.Keys)
        {
            writer.WriteBytes(PackedFlags3.ToBytes(glyphs[key]));
        }
    }

    internal void ReadGlyphs(ResourceReader2 source)
    {
        int count = source.ReadInt32();
        // Keys are restored as 0..count-1, as the header with firstChar is read later; ReadHeader
        // moves them up to firstChar, so the order has to match WriteGlyphs.
        for (uint index = 0u; index < count; index++)
        {
            glyphs.Add(index, PackedFlags3.FromBytes(source.ReadBytes(4)));
        }
    }

    internal void WriteWidthMap(BinaryRecordWriter writer)
    {
        // Each Write and Read table pair uses one layout: a count (a byte here and for heights,
        // depths, offsets and blocks; UInt16 for entries and codes; Int32 for glyphs and levels),
        // then the values in key order.
        writer.WriteByte((byte)widths.Count);
        foreach (byte key in widths.Keys)
        {
            writer.WriteInt32(widths[key]);
        }
    }

    internal void ReadWidthMap(ResourceReader2 source)
    {
        // Add requires an empty table. Keys come back as 0 to count − 1, the same keys
        // LoadDimensions assigns.
        int count = source.ReadByte();
        for (ushort index = 0; index < count; index = (ushort)(index + 1))
        {
            widths.Add((byte)index, source.ReadInt32());
        }
    }

    internal void WriteHeightMap(BinaryRecordWriter writer)
    {
        writer.WriteByte((byte)heights.Count);
        foreach (byte key in heights.Keys)
        {
            writer.WriteInt32(heights[key]);
        }
    }

    internal void ReadHeightMap(ResourceReader2 source)
    {
        int count = source.ReadByte();
        for (ushort index = 0; index < count; index = (ushort)(index + 1))
        {
            heights.Add((byte)index, source.ReadInt32());
        }
    }

    internal void WriteDepthMap(BinaryRecordWriter writer)
    {
        writer.WriteByte((byte)depths.Count);
        foreach (byte key in depths.Keys)
        {
            writer.WriteInt32(depths[key]);
        }
    }

    internal void ReadDepthMap(ResourceReader2 source)
    {
        int count = source.ReadByte();
        for (ushort index = 0; index < count; index = (ushort)(index + 1))
        {
            depths.Add((byte)index, source.ReadInt32());
        }
    }

    internal void WriteOffsetMap(BinaryRecordWriter writer)
    {
        writer.WriteByte((byte)offsets.Count);
        foreach (byte key in offsets.Keys)
        {
            writer.WriteInt32(offsets[key]);
        }
    }

    internal void ReadOffsetMap(ResourceReader2 source)
    {
        int count = source.ReadByte();
        for (ushort index = 0; index < count; index = (ushort)(index + 1))
        {
            offsets.Add((byte)index, source.ReadInt32());
        }
    }

    internal void WriteEntries(BinaryRecordWriter writer)
    {
        writer.WriteUInt16((ushort)entries.Count);
        foreach (ushort key in entries.Keys)
        {
            PackedFlags2 entry = entries[key];
            writer.WriteBytes(new byte[4] { entry.GetFirstByte(), entry.GetSecondByte(), entry.GetThirdByte(), entry.GetFourthByte() });
        }
    }

    internal void ReadEntries(ResourceReader2 source)
    {
        int count = source.ReadUInt16();
        for (uint index = 0u; index < count; index++)
        {
            byte[] data = source.ReadBytes(4);
            PackedFlags2 entry = new PackedFlags2();
            entry.SetFirstByte(data[0]);
            entry.SetSecondByte(data[1]);
            entry.SetThirdByte(data[2]);
            entry.SetFourthByte(data[3]);
            entries.Add((ushort)index, entry);
        }
    }

    internal void WriteCodes(BinaryRecordWriter writer)
    {
        writer.WriteUInt16((ushort)codes.Count);
        foreach (ushort key in codes.Keys)
        {
            writer.WriteInt32(codes[key]);
        }
    }

    internal void ReadCodes(ResourceReader2 source)
    {
        int count = source.ReadUInt16();
        for (uint index = 0u; index < count; index++)
        {
            codes.Add((ushort)index, source.ReadInt32());
        }
    }

    internal void WriteBlocks(BinaryRecordWriter writer)
    {
        writer.WriteByte((byte)blocks.Count);
        foreach (byte key in blocks.Keys)
        {
            FlagBlock block = blocks[key];
            writer.WriteBytes(new byte[4] { block.GetFlagOne(), block.GetFlagTwo(), block.GetFlagThree(), block.GetFlagFour() });
        }
    }

    internal void ReadBlockTable(ResourceReader2 source)
    {
        int count = source.ReadByte();
        for (ushort index = 0; index < count; index = (ushort)(index + 1))
        {
            byte[] data = source.ReadBytes(4);
            FlagBlock block = new FlagBlock();
            block.SetFlagOne(data[0]);
            block.SetFlagTwo(data[1]);
            block.SetFlagThree(data[2]);
            block.SetFlagFour(data[3]);
            blocks.Add((byte)index, block);
        }
    }

    internal void WriteLevelValues(BinaryRecordWriter writer)
    {
        // Writes the values without their keys; ReadLevelValues restores them as keys 1 to count.
        writer.WriteInt32(levels.Count);
        foreach (int key in levels.Keys)
        {
            writer.WriteInt32(levels[key]);
        }
    }

    internal void ReadLevelValues(ResourceReader2 source)
    {
        // Add throws when a key already exists, so the levels must be empty; on the Empty
        // instance, keys 1 to 7 are already present.
        int count = source.ReadInt32();
        for (int level = 1; level <= count; level++)
        {
            levels.Add(level, source.ReadInt32());
        }
    }
}
