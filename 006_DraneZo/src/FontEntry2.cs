/*
 * Holds one font record that can be read from and written to a binary stream, or built from a
 * SerializedHeader. The record has a flags value, a format byte, an options record, a settings
 * record, a support-range byte array, and a primary plus optional secondary UTF-16 name. The
 * header constructor copies header fields across, packs the header's index and offset lists into
 * the byte array, and derives the options' state from the first payload bytes. ReadContent and
 * WriteContent use the same field order: a leading length byte from GetByteLength, then a byte
 * that decides whether a secondary name follows. ComputeUnicodeRanges ORs bits into a byte mask
 * for each UTF-16 code unit of a text, grouped by code-point ranges.
 */
using System.Text;
using System.IO;

internal sealed class FontEntry2 : BinaryRecord10
{
    /// <summary>
    /// Backs GetFlags and SetFlags. The header constructor fills it from the entry's offset, and
    /// CreateDefault sets it to 400.
    /// </summary>
    private int m_cmapId;
    /// <summary>
    /// Support-range bytes. When read from a stream or created by UpdateUnicodeRanges this is 24
    /// bytes; when built from a header it is four bytes per index and per offset. It stays null
    /// until one of these sets it.
    /// </summary>
    private byte[] m_supportRanges;
    /// <summary>
    /// Options record holding a flag, a state and a kind. The header constructor sets all three;
    /// ReadContent and WriteContent read and write it in place.
    /// </summary>
    private PackedFlagsRecord2 m_version = new PackedFlagsRecord2();
    /// <summary>
    /// Format byte. It stays 1 unless it is read, set, or copied from the header's mode.
    /// </summary>
    private byte m_segmentCount = 0x01;
    private RenderSettings2 m_metaTag = RenderSettings2.CreateDefault();
    /// <summary>
    /// Both names start empty rather than null, so GetByteLength and WriteContent can take their
    /// lengths without a check.
    /// </summary>
    private string m_fontName = string.Empty;
    private string m_copyright = string.Empty;

    internal FontEntry2()
    {
    }

    /// <summary>
    /// The settings record is parsed from the header payload first. Then the offset, the index and
    /// offset lists, the mode and the name are copied. Last, the options record gets its flag, a
    /// state computed from the payload, and the Unicode kind.
    /// </summary>
    internal FontEntry2(SerializedHeader entry)
    {
        System.IO.MemoryStream stream;
        System.IO.BinaryWriter writer;

        // The reader wraps only the header payload, so the settings record consumes bytes from its
        // start. ComputeTableType inspects the same payload again.
        using (System.IO.BinaryReader reader = new System.IO.BinaryReader(new System.IO.MemoryStream(entry.HeaderPayload)))
        {
            m_metaTag.ReadFrom(reader);
        }

        m_cmapId = (int)entry.Offset;

        // Each index and then each offset is written as a 4-byte little-endian uint. For example,
        // two indices and two offsets give a 16-byte array.
        using (stream = new System.IO.MemoryStream())
        using (writer = new System.IO.BinaryWriter(stream))
        {
            foreach (uint u in entry.Indices)
            {
                writer.Write(u);
            }

            foreach (uint u in entry.Offsets)
            {
                writer.Write(u);
            }

            m_supportRanges = stream.ToArray();
        }

        m_segmentCount = entry.Mode;
        // The fourth block is decoded whole as UTF-16 little-endian, two bytes per character.
        m_fontName = System.Text.Encoding.Unicode.GetString(entry.FourthBlockData);
        m_version.SetFlag(true);
        m_version.SetState(ComputeTableType(entry.HeaderPayload));
        m_version.SetKind(PackedFlagsRecord2.ModeKind.Unicode);
    }

    /// <summary>
    /// Classifies from raw payload bytes. Byte 3 equal to 9 wins first; then byte 0 picks the
    /// group, and for group 2 byte 1 narrows it. Example: {2, 12, 0, 0} gives Apple, {2, 7, 0, 0}
    /// ends as Unknown, and {3, 0, 0, 9} gives Symbol. The array must hold at least four bytes or
    /// indexing throws.
    /// </summary>
    private PackedFlagsRecord2.StateKind ComputeTableType(byte[] fontName)
    {
        if (fontName[3] == 9)
        {
            return PackedFlagsRecord2.StateKind.Symbol;
        }

        switch (fontName[0])
        {
            case 2:
                switch (fontName[1])
                {
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        return PackedFlagsRecord2.StateKind.Embedded;
                    case 11:
                    case 12:
                    case 13:
                        return PackedFlagsRecord2.StateKind.Apple;
                }

                // Any other second byte under group 2 leaves the switch and ends as Unknown.
                break;
            case 3:
                return PackedFlagsRecord2.StateKind.MarkType;
            case 4:
                return PackedFlagsRecord2.StateKind.Multilingual;
        }

        return PackedFlagsRecord2.StateKind.Unknown;
    }

    internal PackedFlagsRecord2 GetOptions()
    {
        return m_version;
    }

    internal int GetFlags()
    {
        return m_cmapId;
    }

    internal void SetFlags(int value)
    {
        m_cmapId = value;
    }

    internal byte GetFormat()
    {
        return m_segmentCount;
    }

    internal void SetFormat(byte value)
    {
        m_segmentCount = value;
    }

    internal RenderSettings2 GetRecords()
    {
        return m_metaTag;
    }

    internal byte[] GetHeaderBytes()
    {
        return m_supportRanges;
    }

    internal void SetHeaderBytes(byte[] value)
    {
        m_supportRanges = value;
    }

    internal string GetPrimaryName()
    {
        return m_fontName;
    }

    internal void SetPrimaryName(string value)
    {
        m_fontName = value;
    }

    internal string GetSecondaryName()
    {
        return m_copyright;
    }

    internal void SetSecondaryName(string value)
    {
        m_copyright = value;
    }

    /// <summary>
    /// Returns the byte size of the written record. It is a fixed 39, plus each name at two bytes
    /// per character with a two-byte terminator; the secondary name counts only when non-empty.
    /// Example: primary "Arial" with no secondary gives 39 + 5*2 + 2 = 51.
    /// </summary>
    public short GetByteLength()
    {
        var size = 39;
        var fontNameLen = GetPrimaryName().Length * 2 + 2;
        
        // Add secondary name field
        var copyrightLen = GetSecondaryName().Length > 0 ? GetSecondaryName().Length * 2 + 2 : 0;
        
        // The cast to short wraps once the total passes 32767, for example a primary name above
        // 16,363 characters with no secondary.
        return (short)(size + fontNameLen + copyrightLen);
    }

    /// <summary>
    /// Every other field keeps its initializer, so the header bytes stay null until something sets
    /// them.
    /// </summary>
    public static FontEntry2 CreateDefault()
    {
        var table = new FontEntry2();
        table.SetFlags(400);
        return table;
    }

    /// <summary>
    /// Reads the fields in the same order that WriteContent writes them.
    /// </summary>
    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        // The leading length byte is read and discarded. WriteContent recomputes the length from
        // the names instead.
        reader.ReadByte();
        GetOptions().ReadFrom(reader);
        SetFlags(BinaryHelper.ReadUInt16(reader));
        SetFormat(reader.ReadByte());
        // Only zero versus non-zero matters here. A non-zero value means a secondary name follows
        // the primary one.
        short copyrightLen = BinaryHelper.ReadUInt8(reader);
        GetRecords().ReadFrom(reader);

        // Asks for exactly 24 support bytes. If the stream ends early, BinaryReader.ReadBytes
        // returns fewer bytes without throwing.
        byte[] support = reader.ReadBytes(24);
        SetHeaderBytes(support);
        // The primary name is read first, as null-terminated UTF-16 units.
        SetPrimaryName(ReadFontName(reader));
        if (copyrightLen != 0)
            SetSecondaryName(ReadFontName(reader));
    }
    /// <summary>
    /// Reads 16-bit units until it meets a zero unit, appending each unit as a char. The terminator
    /// is consumed but not kept, so the units A, b, 0 yield "Ab".
    /// </summary>
    private static string ReadFontName(System.IO.BinaryReader reader)
    {
        char c;
        string name = string.Empty;
        while ((c = (char)BinaryHelper.ReadUInt16(reader)) != 0)
        {
            name += c;
        }
        return name;
    }
    /// <summary>
    /// Writes the field order that ReadContent expects, starting with the GetByteLength value
    /// written through BinaryHelper.WriteByte.
    /// </summary>
    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        BinaryHelper.WriteByte(writer, this.GetByteLength());
        this.GetOptions().WriteTo(writer);
        BinaryHelper.WriteInt16(writer, this.GetFlags());
        writer.Write(this.GetFormat());
        // This byte is zero when there is no secondary name, which tells ReadContent to stop after
        // the primary name. Otherwise it holds the primary name's length plus one, which is never
        // zero.
        BinaryHelper.WriteByte(writer, (short)(string.IsNullOrEmpty(GetSecondaryName()) ? 0 : GetPrimaryName().Length + 1));
        this.GetRecords().WriteTo(writer);

        // Requires the header bytes to be set and to hold at least eight entries. The first eight
        // are overwritten with 1 in the stored array itself before it is written.
        for (int i = 0; i < 8; i++)
            this.GetHeaderBytes()[i] = 1;

        writer.Write(this.GetHeaderBytes());
        // Each name is followed by a UTF-16 zero terminator so ReadFontName can find its end. An
        // empty secondary name is left out entirely, with no terminator.
        writer.Write(System.Text.Encoding.Unicode.GetBytes(GetPrimaryName() + '\0'));
        if (!string.IsNullOrEmpty(GetSecondaryName()))
            writer.Write(System.Text.Encoding.Unicode.GetBytes(GetSecondaryName() + '\0'));
    }

    /// <summary>
    /// Creates a zeroed 24-byte mask on first use, then ORs in the bits for the text. Bits already
    /// set are kept, so calls accumulate across texts.
    /// </summary>
    internal void UpdateUnicodeRanges(string text)
    {
        if (GetHeaderBytes() == null)
            SetHeaderBytes(new byte[24]);

        ComputeUnicodeRanges(text, GetHeaderBytes());
    }

    /// <summary>
    /// For each UTF-16 code unit of the text, sets the bit of every listed range that contains the
    /// unit's value. Every check is separate, with no else, so each unit is tested against all
    /// ranges, and bits are only ORed in, never cleared. The mask needs at least 16 bytes because
    /// indices up to 15 are written. A null text throws from Encoding.GetBytes.
    /// </summary>
    internal static void ComputeUnicodeRanges(string text, byte[] bitmask)
    {
        byte[] textBytes = Encoding.Unicode.GetBytes(text);
        for (int i = 0; i < textBytes.Length; i += 2)
        {
            // Encoding.Unicode is little-endian, so each unit is rebuilt as the low byte plus the
            // high byte shifted left by 8. The result lies in 0–65535. Example: 'Ж' is the bytes
            // 0x16, 0x04, giving 0x0416 = 1046, which falls in 1024–1279 and sets bit 1 of byte 1.
            int uint16Value = (textBytes[i + 1] << 8) | textBytes[i];

            // Example: 'A' (65) sets bit 0 of byte 0, and 'é' (233) sets bit 1 of byte 0. Several
            // separate ranges can share one bit, as the checks below show.
            if (uint16Value >= 0 && uint16Value <= 127)
                bitmask[0] |= (1 << 0);

            if (uint16Value >= 128 && uint16Value <= 255)
                bitmask[0] |= (1 << 1);

            if (uint16Value >= 256 && uint16Value <= 383)
                bitmask[0] |= (1 << 2);

            if (uint16Value >= 384 && uint16Value <= 591)
                bitmask[0] |= (1 << 3);

            if (uint16Value >= 592 && uint16Value <= 687)
                bitmask[0] |= (1 << 4);

            // IPA Extensions (0250-02AF) and Phonetic Extensions (1D00-1D7F)
            if (uint16Value >= 0x1D00 && uint16Value <= 0x1D7F) // 7424–7551
                bitmask[0] |= (1 << 4);

            // Phonetic Extensions Supplement (1D80-1DBF)
            if (uint16Value >= 0x1D80 && uint16Value <= 0x1DBF) // 7552–7615
                bitmask[0] |= (1 << 4);

            if (uint16Value >= 688 && uint16Value <= 767)
                bitmask[0] |= (1 << 5);

            if (uint16Value >= 42752 && uint16Value <= 42783)
                bitmask[0] |= (1 << 5);

            if (uint16Value >= 768 && uint16Value <= 879)
                bitmask[0] |= (1 << 6);

            if (uint16Value >= 7616 && uint16Value <= 7679) // 7616–7679
                bitmask[0] |= (1 << 6);

            if (uint16Value >= 880 && uint16Value <= 1023)
                bitmask[0] |= (1 << 7);

            // Byte 1 starts here. The ranges are not in ascending code-point order, so a value's
            // byte and bit come from its place in this table, not from its size. Example:
            // 11392–11519 sets bit 0 of byte 1, while the lower 1024–1279 sets bit 1.
            if (uint16Value >= 11392 && uint16Value <= 11519)
                bitmask[1] |= (1 << 0);

            if (uint16Value >= 1024 && uint16Value <= 1279)
                bitmask[1] |= (1 << 1);

            if (uint16Value >= 1280 && uint16Value <= 1327)
                bitmask[1] |= (1 << 1);

            if (uint16Value >= 11744 && uint16Value <= 11775)
                bitmask[1] |= (1 << 1);

            if (uint16Value >= 42560 && uint16Value <= 42655)
                bitmask[1] |= (1 << 1);

            if (uint16Value >= 1328 && uint16Value <= 1423)
                bitmask[1] |= (1 << 2);

            if (uint16Value >= 1424 && uint16Value <= 1535)
                bitmask[1] |= (1 << 3);

            if (uint16Value >= 42240 && uint16Value <= 42559)
                bitmask[1] |= (1 << 4);

            if (uint16Value >= 1536 && uint16Value <= 1791)
                bitmask[1] |= (1 << 5);

            if (uint16Value >= 1872 && uint16Value <= 1919)
                bitmask[1] |= (1 << 5);

            if (uint16Value >= 1984 && uint16Value <= 2047)
                bitmask[1] |= (1 << 6);

            if (uint16Value >= 2304 && uint16Value <= 2431)
                bitmask[1] |= (1 << 7);

            if (uint16Value >= 2432 && uint16Value <= 2559)
                bitmask[2] |= (1 << 0);

            if (uint16Value >= 2560 && uint16Value <= 2687)
                bitmask[2] |= (1 << 1);

            if (uint16Value >= 2688 && uint16Value <= 2815)
                bitmask[2] |= (1 << 2);

            if (uint16Value >= 2816 && uint16Value <= 2943)
                bitmask[2] |= (1 << 3);

            if (uint16Value >= 2944 && uint16Value <= 3071)
                bitmask[2] |= (1 << 4);

            if (uint16Value >= 3072 && uint16Value <= 3199)
                bitmask[2] |= (1 << 5);

            if (uint16Value >= 3200 && uint16Value <= 3327)
                bitmask[2] |= (1 << 6);

            if (uint16Value >= 3328 && uint16Value <= 3455)
                bitmask[2] |= (1 << 7);

            if (uint16Value >= 3584 && uint16Value <= 3711)
                bitmask[3] |= (1 << 0);

            if (uint16Value >= 3712 && uint16Value <= 3839)
                bitmask[3] |= (1 << 1);

            if (uint16Value >= 4256 && uint16Value <= 4351)
                bitmask[3] |= (1 << 2);

            if (uint16Value >= 11520 && uint16Value <= 11567)
                bitmask[3] |= (1 << 2);

            if (uint16Value >= 6912 && uint16Value <= 7039)
                bitmask[3] |= (1 << 3);

            if (uint16Value >= 4352 && uint16Value <= 4607)
                bitmask[3] |= (1 << 4);

            if (uint16Value >= 7680 && uint16Value <= 7935)
                bitmask[3] |= (1 << 5);

            if (uint16Value >= 11360 && uint16Value <= 11391)
                bitmask[3] |= (1 << 5);

            if (uint16Value >= 42784 && uint16Value <= 43007)
                bitmask[3] |= (1 << 5);

            if (uint16Value >= 7936 && uint16Value <= 8191)
                bitmask[3] |= (1 << 6);

            if (uint16Value >= 8192 && uint16Value <= 8303)
                bitmask[3] |= (1 << 7);

            if (uint16Value >= 11776 && uint16Value <= 11903)
                bitmask[3] |= (1 << 7);

            if (uint16Value >= 8304 && uint16Value <= 8351)
                bitmask[4] |= (1 << 0);

            if (uint16Value >= 8352 && uint16Value <= 8399)
                bitmask[4] |= (1 << 1);

            if (uint16Value >= 8400 && uint16Value <= 8447)
                bitmask[4] |= (1 << 2);

            if (uint16Value >= 8448 && uint16Value <= 8527)
                bitmask[4] |= (1 << 3);

            if (uint16Value >= 8528 && uint16Value <= 8591)
                bitmask[4] |= (1 << 4);

            if (uint16Value >= 8592 && uint16Value <= 8703)
                bitmask[4] |= (1 << 5);

            if (uint16Value >= 10224 && uint16Value <= 10239)
                bitmask[4] |= (1 << 5);

            if (uint16Value >= 10496 && uint16Value <= 10623)
                bitmask[4] |= (1 << 5);

            if (uint16Value >= 11008 && uint16Value <= 11263)
                bitmask[4] |= (1 << 5);

            if (uint16Value >= 8704 && uint16Value <= 8959)
                bitmask[4] |= (1 << 6);

            if (uint16Value >= 10176 && uint16Value <= 10223)
                bitmask[4] |= (1 << 6);

            if (uint16Value >= 10624 && uint16Value <= 10751)
                bitmask[4] |= (1 << 6);

            if (uint16Value >= 10752 && uint16Value <= 11007)
                bitmask[4] |= (1 << 6);

            if (uint16Value >= 8960 && uint16Value <= 9215)
                bitmask[4] |= (1 << 7);

            if (uint16Value >= 9216 && uint16Value <= 9279)
                bitmask[5] |= (1 << 0);

            if (uint16Value >= 9280 && uint16Value <= 9311)
                bitmask[5] |= (1 << 1);

            if (uint16Value >= 9312 && uint16Value <= 9471)
                bitmask[5] |= (1 << 2);

            if (uint16Value >= 9472 && uint16Value <= 9599)
                bitmask[5] |= (1 << 3);

            if (uint16Value >= 9600 && uint16Value <= 9631)
                bitmask[5] |= (1 << 4);

            if (uint16Value >= 9632 && uint16Value <= 9727)
                bitmask[5] |= (1 << 5);

            if (uint16Value >= 9728 && uint16Value <= 9983)
                bitmask[5] |= (1 << 6);

            if (uint16Value >= 9984 && uint16Value <= 10175)
                bitmask[5] |= (1 << 7);

            if (uint16Value >= 12288 && uint16Value <= 12351)
                bitmask[6] |= (1 << 0);

            if (uint16Value >= 12352 && uint16Value <= 12447)
                bitmask[6] |= (1 << 1);

            if (uint16Value >= 12448 && uint16Value <= 12543)
                bitmask[6] |= (1 << 2);

            if (uint16Value >= 12784 && uint16Value <= 12799)
                bitmask[6] |= (1 << 2);

            if (uint16Value >= 12544 && uint16Value <= 12591)
                bitmask[6] |= (1 << 3);

            if (uint16Value >= 12704 && uint16Value <= 12735)
                bitmask[6] |= (1 << 3);

            if (uint16Value >= 12592 && uint16Value <= 12687)
                bitmask[6] |= (1 << 4);

            if (uint16Value >= 43072 && uint16Value <= 43135)
                bitmask[6] |= (1 << 5);

            if (uint16Value >= 12800 && uint16Value <= 13055)
                bitmask[6] |= (1 << 6);

            if (uint16Value >= 13056 && uint16Value <= 13311)
                bitmask[6] |= (1 << 7);

            // 44032–55215 is hex AC00–D7AF, the Hangul syllable block, so a Korean syllable such
            // as U+AC00 sets bit 0 of byte 7.
            if (uint16Value >= 44032 && uint16Value <= 55215)
                bitmask[7] |= (1 << 0);

            // 55296–57343 is hex D800–DFFF, the surrogate range. Both units of a surrogate pair
            // land here, so any text with a character above U+FFFF sets bit 1 of byte 7.
            if (uint16Value >= 55296 && uint16Value <= 57343)
                bitmask[7] |= (1 << 1);

            if (uint16Value >= 67840 && uint16Value <= 67871)
                bitmask[7] |= (1 << 2);

            if (uint16Value >= 11904 && uint16Value <= 12031)
                bitmask[7] |= (1 << 3);

            if (uint16Value >= 12032 && uint16Value <= 12255)
                bitmask[7] |= (1 << 3);

            if (uint16Value >= 12272 && uint16Value <= 12287)
                bitmask[7] |= (1 << 3);

            if (uint16Value >= 12688 && uint16Value <= 12703)
                bitmask[7] |= (1 << 3);

            if (uint16Value >= 13312 && uint16Value <= 19903)
                bitmask[7] |= (1 << 3);

            if (uint16Value >= 19968 && uint16Value <= 40959)
                bitmask[7] |= (1 << 3);

            if (uint16Value >= 131072 && uint16Value <= 173791)
                bitmask[7] |= (1 << 3);

            // 57344–63743 is hex E000–F8FF, the Private Use Area, and maps to bit 4 of byte 7.
            if (uint16Value >= 57344 && uint16Value <= 63743)
                bitmask[7] |= (1 << 4);

            if (uint16Value >= 12736 && uint16Value <= 12783)
                bitmask[7] |= (1 << 5);

            if (uint16Value >= 63744 && uint16Value <= 64255)
                bitmask[7] |= (1 << 5);

            if (uint16Value >= 194560 && uint16Value <= 195103)
                bitmask[7] |= (1 << 5);

            if (uint16Value >= 64256 && uint16Value <= 64335)
                bitmask[7] |= (1 << 6);

            if (uint16Value >= 64336 && uint16Value <= 65023)
                bitmask[7] |= (1 << 7);

            if (uint16Value >= 65056 && uint16Value <= 65071)
                bitmask[8] |= (1 << 0);

            if (uint16Value >= 65040 && uint16Value <= 65055)
                bitmask[8] |= (1 << 1);

            if (uint16Value >= 65072 && uint16Value <= 65103)
                bitmask[8] |= (1 << 1);

            if (uint16Value >= 65104 && uint16Value <= 65135)
                bitmask[8] |= (1 << 2);

            if (uint16Value >= 65136 && uint16Value <= 65279)
                bitmask[8] |= (1 << 3);

            if (uint16Value >= 65280 && uint16Value <= 65519)
                bitmask[8] |= (1 << 4);

            // This range runs to the top of the 16-bit range, so the largest possible unit value,
            // 65535, sets bit 5 of byte 8.
            if (uint16Value >= 65520 && uint16Value <= 65535)
                bitmask[8] |= (1 << 5);

            if (uint16Value >= 3840 && uint16Value <= 4095)
                bitmask[8] |= (1 << 6);

            if (uint16Value >= 1792 && uint16Value <= 1871)
                bitmask[8] |= (1 << 7);

            if (uint16Value >= 1920 && uint16Value <= 1983)
                bitmask[9] |= (1 << 0);

            if (uint16Value >= 3456 && uint16Value <= 3583)
                bitmask[9] |= (1 << 1);

            if (uint16Value >= 4096 && uint16Value <= 4255)
                bitmask[9] |= (1 << 2);

            if (uint16Value >= 4608 && uint16Value <= 4991)
                bitmask[9] |= (1 << 3);

            if (uint16Value >= 4992 && uint16Value <= 5023)
                bitmask[9] |= (1 << 3);

            if (uint16Value >= 11648 && uint16Value <= 11743)
                bitmask[9] |= (1 << 3);

            if (uint16Value >= 5024 && uint16Value <= 5119)
                bitmask[9] |= (1 << 4);

            if (uint16Value >= 5120 && uint16Value <= 5759)
                bitmask[9] |= (1 << 5);

            if (uint16Value >= 5760 && uint16Value <= 5791)
                bitmask[9] |= (1 << 6);

            if (uint16Value >= 5792 && uint16Value <= 5887)
                bitmask[9] |= (1 << 7);

            if (uint16Value >= 6016 && uint16Value <= 6143)
                bitmask[10] |= (1 << 0);

            if (uint16Value >= 6624 && uint16Value <= 6655)
                bitmask[10] |= (1 << 0);

            if (uint16Value >= 6144 && uint16Value <= 6319)
                bitmask[10] |= (1 << 1);

            if (uint16Value >= 10240 && uint16Value <= 10495)
                bitmask[10] |= (1 << 2);

            if (uint16Value >= 40960 && uint16Value <= 42127)
                bitmask[10] |= (1 << 3);

            if (uint16Value >= 42128 && uint16Value <= 42191)
                bitmask[10] |= (1 << 3);

            if (uint16Value >= 5888 && uint16Value <= 5919)
                bitmask[10] |= (1 << 4);

            if (uint16Value >= 5920 && uint16Value <= 5951)
                bitmask[10] |= (1 << 4);

            if (uint16Value >= 5952 && uint16Value <= 5983)
                bitmask[10] |= (1 << 4);

            if (uint16Value >= 5984 && uint16Value <= 6015)
                bitmask[10] |= (1 << 4);

            if (uint16Value >= 66304 && uint16Value <= 66351)
                bitmask[10] |= (1 << 5);

            if (uint16Value >= 66352 && uint16Value <= 66383)
                bitmask[10] |= (1 << 6);

            if (uint16Value >= 66560 && uint16Value <= 66639)
                bitmask[10] |= (1 << 7);

            if (uint16Value >= 118784 && uint16Value <= 119039)
                bitmask[11] |= (1 << 0);

            if (uint16Value >= 119040 && uint16Value <= 119295)
                bitmask[11] |= (1 << 0);

            if (uint16Value >= 119296 && uint16Value <= 119375)
                bitmask[11] |= (1 << 0);

            if (uint16Value >= 119808 && uint16Value <= 120831)
                bitmask[11] |= (1 << 1);

            if (uint16Value >= 1044480 && uint16Value <= 1048573)
                bitmask[11] |= (1 << 2);

            if (uint16Value >= 1048576 && uint16Value <= 1114109)
                bitmask[11] |= (1 << 2);

            if (uint16Value >= 65024 && uint16Value <= 65039)
                bitmask[11] |= (1 << 3);

            if (uint16Value >= 917760 && uint16Value <= 917999)
                bitmask[11] |= (1 << 3);

            if (uint16Value >= 917504 && uint16Value <= 917631)
                bitmask[11] |= (1 << 4);

            if (uint16Value >= 6400 && uint16Value <= 6479)
                bitmask[11] |= (1 << 5);

            if (uint16Value >= 6480 && uint16Value <= 6527)
                bitmask[11] |= (1 << 6);

            if (uint16Value >= 6528 && uint16Value <= 6623)
                bitmask[11] |= (1 << 7);

            if (uint16Value >= 6656 && uint16Value <= 6687)
                bitmask[12] |= (1 << 0);

            if (uint16Value >= 11264 && uint16Value <= 11359)
                bitmask[12] |= (1 << 1);

            if (uint16Value >= 11568 && uint16Value <= 11647)
                bitmask[12] |= (1 << 2);

            if (uint16Value >= 19904 && uint16Value <= 19967)
                bitmask[12] |= (1 << 3);

            if (uint16Value >= 43008 && uint16Value <= 43055)
                bitmask[12] |= (1 << 4);

            if (uint16Value >= 65536 && uint16Value <= 65663)
                bitmask[12] |= (1 << 5);

            if (uint16Value >= 65664 && uint16Value <= 65791)
                bitmask[12] |= (1 << 5);

            if (uint16Value >= 65792 && uint16Value <= 65855)
                bitmask[12] |= (1 << 5);

            if (uint16Value >= 65856 && uint16Value <= 65935)
                bitmask[12] |= (1 << 6);

            if (uint16Value >= 66432 && uint16Value <= 66463)
                bitmask[12] |= (1 << 7);

            if (uint16Value >= 66464 && uint16Value <= 66527)
                bitmask[13] |= (1 << 0);

            if (uint16Value >= 66640 && uint16Value <= 66687)
                bitmask[13] |= (1 << 1);

            if (uint16Value >= 66688 && uint16Value <= 66735)
                bitmask[13] |= (1 << 2);

            if (uint16Value >= 67584 && uint16Value <= 67647)
                bitmask[13] |= (1 << 3);

            if (uint16Value >= 68096 && uint16Value <= 68191)
                bitmask[13] |= (1 << 4);

            if (uint16Value >= 119552 && uint16Value <= 119647)
                bitmask[13] |= (1 << 5);

            if (uint16Value >= 73728 && uint16Value <= 74751)
                bitmask[13] |= (1 << 6);

            if (uint16Value >= 74752 && uint16Value <= 74879)
                bitmask[13] |= (1 << 6);

            if (uint16Value >= 119648 && uint16Value <= 119679)
                bitmask[13] |= (1 << 7);

            if (uint16Value >= 7040 && uint16Value <= 7103)
                bitmask[14] |= (1 << 0);

            if (uint16Value >= 7168 && uint16Value <= 7247)
                bitmask[14] |= (1 << 1);

            if (uint16Value >= 7248 && uint16Value <= 7295)
                bitmask[14] |= (1 << 2);

            if (uint16Value >= 43136 && uint16Value <= 43231)
                bitmask[14] |= (1 << 3);

            if (uint16Value >= 43264 && uint16Value <= 43311)
                bitmask[14] |= (1 << 4);

            if (uint16Value >= 43312 && uint16Value <= 43359)
                bitmask[14] |= (1 << 5);

            if (uint16Value >= 43520 && uint16Value <= 43615)
                bitmask[14] |= (1 << 6);

            if (uint16Value >= 65936 && uint16Value <= 65999)
                bitmask[14] |= (1 << 7);

            // Byte 15 is the highest index this method writes, so bytes 16–23 of a 24-byte mask
            // are never touched here.
            if (uint16Value >= 66000 && uint16Value <= 66047)
                bitmask[15] |= (1 << 0);

            if (uint16Value >= 66176 && uint16Value <= 66207)
                bitmask[15] |= (1 << 1);

            if (uint16Value >= 66208 && uint16Value <= 66271)
                bitmask[15] |= (1 << 1);

            if (uint16Value >= 67872 && uint16Value <= 67903)
                bitmask[15] |= (1 << 1);

            if (uint16Value >= 126976 && uint16Value <= 127023)
                bitmask[15] |= (1 << 2);

            if (uint16Value >= 127024 && uint16Value <= 127135)
                bitmask[15] |= (1 << 2);
        }
    }
}
