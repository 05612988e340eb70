/*
 * Reads and writes a fixed 96-byte record by byte offset. RecordView reads through gamf, and the
 * nested RecordAccessor reads through gamt() and writes through gamu() at the same offsets with
 * the same signedness. The record holds 16-bit fields at 0–31, 62–77 and 86–95, a 10-byte block at
 * 32, four 32-bit words at 42–57, a 4-byte block at 58, and two 32-bit words at 78–85. Four nested
 * codecs turn the flag fields at 8 and 62, the four words at 42 and the two words at 78 into
 * arrays of enum values and back, using static tables that set the order in which bits are
 * matched. The words at 78 and 82 read as zero whenever the field at offset 0 is zero.
 */
#nullable enable
using System.Collections.Generic;

internal sealed partial class RecordView : TypedElement
{
    /// <summary>
    /// Each field from 0 to 30 is two bytes wide. Some use ReadUInt16 and some ReadInt16, so the
    /// same bytes come back either as 0..65535 or as a signed value, depending on the field.
    /// </summary>
    public int ReadIntAt0() { return gamf.ReadUInt16(0); }
    public int ReadIntAt2() { return gamf.ReadInt16(2); }
    public int ReadIntAt4() { return gamf.ReadUInt16(4); }
    public int ReadIntAt6() { return gamf.ReadUInt16(6); }
    /// <summary>
    /// Decodes the field at offset 8 with FlagValueCodec. Only flags listed in its table are
    /// returned, and bits set in the field but absent from the table are dropped.
    /// </summary>
    public RecordView.FlagValue[] ReadFlagsAt8() { return RecordView.FlagValueCodec.DecodeFlagValues(ReadIntAt8()); }
    public int ReadIntAt8() { return gamf.ReadUInt16(8); }
    public int ReadIntAt10() { return gamf.ReadInt16(10); }
    public int ReadIntAt12() { return gamf.ReadInt16(12); }
    public int ReadIntAt14() { return gamf.ReadInt16(14); }
    public int ReadIntAt16() { return gamf.ReadInt16(16); }
    public int ReadIntAt18() { return gamf.ReadInt16(18); }
    public int ReadIntAt20() { return gamf.ReadInt16(20); }
    public int ReadIntAt22() { return gamf.ReadInt16(22); }
    public int ReadIntAt24() { return gamf.ReadInt16(24); }
    public int ReadIntAt26() { return gamf.ReadInt16(26); }
    public int ReadIntAt28() { return gamf.ReadInt16(28); }
    public int ReadIntAt30() { return gamf.ReadInt16(30); }
    /// <summary>
    /// Copies bytes 32 through 41 into a new array on every call, so changing the result does not
    /// touch the record.
    /// </summary>
    public byte[] ReadBlock10() { byte[] buffer=new byte[10];gamf.ReadBytes(32,buffer,0,buffer.Length);return buffer; }
    /// <summary>
    /// The unsigned 32-bit words at 42, 46, 50 and 54 are returned as long so that values above
    /// int.MaxValue stay positive. Together they form the set decoded by ReadIndexSet.
    /// </summary>
    public long ReadLongAt42() { return gamf.ReadUInt32(42); }
    public long ReadLongAt46() { return gamf.ReadUInt32(46); }
    public long ReadLongAt50() { return gamf.ReadUInt32(50); }
    public long ReadLongAt54() { return gamf.ReadUInt32(54); }
    public RecordView.IndexEntry[] ReadIndexSet() { return RecordView.IndexSetCodec.DecodeIndexSet(ReadLongAt42(),ReadLongAt46(),ReadLongAt50(),ReadLongAt54()); }
    /// <summary>
    /// Covers bytes 58 through 61, which sit between the index words and the flag field at 62.
    /// </summary>
    public byte[] ReadBlock4() { byte[] buffer=new byte[4];gamf.ReadBytes(58,buffer,0,buffer.Length);return buffer; }
    public int ReadIntAt62() { return gamf.ReadUInt16(62); }
    /// <summary>
    /// Uses the same value as ReadIntAt62, split into FlagBit values by FlagCodec.
    /// </summary>
    public RecordView.FlagBit[] ReadFlagsAt62() { return RecordView.FlagCodec.DecodeFlagBits(ReadIntAt62()); }
    public int ReadIntAt64() { return gamf.ReadUInt16(64); }
    public int ReadIntAt66() { return gamf.ReadUInt16(66); }
    public int ReadIntAt68() { return gamf.ReadInt16(68); }
    public int ReadIntAt70() { return gamf.ReadInt16(70); }
    public int ReadIntAt72() { return gamf.ReadInt16(72); }
    public int ReadIntAt74() { return gamf.ReadUInt16(74); }
    public int ReadIntAt76() { return gamf.ReadUInt16(76); }
    /// <summary>
    /// Returns 0 without reading when the field at offset 0 is zero, so ReadMaskSet then finds no
    /// bits in this word. ReadLongAt82 follows the same rule.
    /// </summary>
    public long ReadGatedLongAt78() { if(ReadIntAt0()==0) return 0L;return gamf.ReadUInt32(78); }
    public long ReadLongAt82() { if(ReadIntAt0()==0) return 0L;return gamf.ReadUInt32(82); }
    /// <summary>
    /// Both words pass through the offset-0 gate, so a record whose first field is 0 gives a mask
    /// set with no entries.
    /// </summary>
    public RecordView.MaskEntry[] ReadMaskSet() { return RecordView.MaskSetCodec.DecodeMaskSet(ReadGatedLongAt78(),ReadLongAt82()); }
    /// <summary>
    /// The trailing 16-bit fields at 86 to 94 end the record at byte 96.
    /// </summary>
    public int ReadIntAt86() { return gamf.ReadInt16(86); }
    public int ReadIntAt88() { return gamf.ReadInt16(88); }
    public int ReadIntAt90() { return gamf.ReadUInt16(90); }
    public int ReadIntAt92() { return gamf.ReadUInt16(92); }
    public int ReadIntAt94() { return gamf.ReadUInt16(94); }

    internal sealed partial class RecordAccessor : LazyWtaBase
    {
        /// <summary>
        /// Passes the source key and writer straight to the constructor.
        /// </summary>
        public static RecordAccessor Create6(SortableKey source,ByteStreamWriter2 writer) { return new RecordAccessor(source,writer); }

        /// <summary>
        /// Builds a RecordView over the given table, using this accessor's GetSource() value.
        /// </summary>
        protected override CachedValue __n658b16fafea0e8158428062b(BigEndianTable table) { return new RecordView(GetSource(),table); }

        /// <summary>
        /// Reads go through gamt() and writes through gamu(), and each is fetched again on every
        /// call.
        /// </summary>
        public int ReadIntAt0() { return gamt().ReadUInt16(0); }
        /// <summary>
        /// The field at offset 0 also gates the words at 78 and 82. Writing 0 here makes
        /// ReadLongAt78 and ReadLongAt82 return 0 while their bytes stay unchanged.
        /// </summary>
        public void WriteIntAt0(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(0,value); }
        public int ReadIntAt2() { return gamt().ReadInt16(2); }
        /// <summary>
        /// Signed fields are written with WriteUInt16 and unsigned ones with WriteUInt16BigEndian.
        /// This pairing holds for every 16-bit field in the accessor, so a new field should follow
        /// it.
        /// </summary>
        public void WriteIntAt2(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(2,value); }
        public int ReadIntAt4() { return gamt().ReadUInt16(4); }
        public void WriteIntAt4(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(4,value); }
        public int ReadIntAt6() { return gamt().ReadUInt16(6); }
        public void WriteIntAt6(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(6,value); }
        public RecordView.FlagValue[] ReadFlagsAt8() { return RecordView.FlagValueCodec.DecodeFlagValues(ReadIntAt8()); }
        public int ReadIntAt8() { return gamt().ReadUInt16(8); }
        /// <summary>
        /// Encodes the flags with FlagValueCodec and writes all 16 bits at offset 8, replacing
        /// every flag stored there before. An empty array writes 0.
        /// </summary>
        public void WriteFlagValues(RecordView.FlagValue[] values) { WriteIntAt8(RecordView.FlagValueCodec.EncodeFlagValues(values)); }
        public void WriteIntAt8(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(8,value); }
        public int ReadIntAt10() { return gamt().ReadInt16(10); }
        public void WriteIntAt10(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(10,value); }
        public int ReadIntAt12() { return gamt().ReadInt16(12); }
        public void WriteIntAt12(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(12,value); }
        public int ReadIntAt14() { return gamt().ReadInt16(14); }
        public void WriteIntAt14(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(14,value); }
        public int ReadIntAt16() { return gamt().ReadInt16(16); }
        public void WriteIntAt16(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(16,value); }
        public int ReadIntAt18() { return gamt().ReadInt16(18); }
        public void WriteIntAt18(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(18,value); }
        public int ReadIntAt20() { return gamt().ReadInt16(20); }
        public void WriteIntAt20(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(20,value); }
        public int ReadIntAt22() { return gamt().ReadInt16(22); }
        public void WriteIntAt22(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(22,value); }
        public int ReadIntAt24() { return gamt().ReadInt16(24); }
        public void WriteIntAt24(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(24,value); }
        public int ReadIntAt26() { return gamt().ReadInt16(26); }
        public void WriteIntAt26(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(26,value); }
        public int ReadIntAt28() { return gamt().ReadInt16(28); }
        public void WriteIntAt28(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(28,value); }
        public int ReadIntAt30() { return gamt().ReadInt16(30); }
        public void WriteIntAt30(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(30,value); }
        public byte[] ReadBlock10() { byte[] buffer=new byte[10];gamt().ReadBytes(32,buffer,0,buffer.Length);return buffer; }
        /// <summary>
        /// Rejects any array whose length is not exactly 10 before fetching the writer, so a wrong
        /// size writes nothing. A null array throws on the Length access.
        /// </summary>
        public void WriteBlock10(byte[] value) { if(value.Length!=10) throw new System.InvalidOperationException(StringDecoder2.GetString(1580485757));ByteStreamWriter2 writer=gamu();writer.WriteBytes(32,value,0,value.Length); }
        public long ReadLongAt42() { return gamt().ReadUInt32(42); }
        public void WriteLongAt42(long value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt32BigEndian(42,value); }
        public long ReadLongAt46() { return gamt().ReadUInt32(46); }
        public void WriteLongAt46(long value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt32BigEndian(46,value); }
        public long ReadLongAt50() { return gamt().ReadUInt32(50); }
        public void WriteLongAt50(long value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt32BigEndian(50,value); }
        public long ReadLongAt54() { return gamt().ReadUInt32(54); }
        public void WriteLongAt54(long value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt32BigEndian(54,value); }
        public RecordView.IndexEntry[] ReadIndexSet() { return RecordView.IndexSetCodec.DecodeIndexSet(ReadLongAt42(),ReadLongAt46(),ReadLongAt50(),ReadLongAt54()); }
        /// <summary>
        /// EncodeIndexSet returns four words, which are stored in order at 42, 46, 50 and 54, so
        /// every bit of the set is overwritten. For example, entry 33 sets only bit 1 of the word
        /// at 46.
        /// </summary>
        public void WriteIndexSet(RecordView.IndexEntry[] entries) { var words=RecordView.IndexSetCodec.EncodeIndexSet(entries);WriteLongAt42(words[0]);WriteLongAt46(words[1]);WriteLongAt50(words[2]);WriteLongAt54(words[3]); }
        public byte[] ReadBlock4() { byte[] buffer=new byte[4];gamt().ReadBytes(58,buffer,0,buffer.Length);return buffer; }
        /// <summary>
        /// There is no length check here. The writer receives start 0, a count of 4 and the value
        /// 32, and how a shorter array is handled is decided inside WriteBytesFilled.
        /// </summary>
        public void WriteBlock4(byte[] value) { ByteStreamWriter2 writer=gamu();writer.WriteBytesFilled(58,value,0,4,32); }
        public int ReadIntAt62() { return gamt().ReadUInt16(62); }
        public void WriteIntAt62(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(62,value); }
        /// <summary>
        /// Converts the bits with FlagCodec and stores them through WriteIntAt62, replacing the
        /// whole field.
        /// </summary>
        public void WriteFlagBits(RecordView.FlagBit[] bits) { WriteIntAt62(RecordView.FlagCodec.EncodeFlagBits(bits)); }
        public int ReadIntAt64() { return gamt().ReadUInt16(64); }
        public void WriteIntAt64(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(64,value); }
        public int ReadIntAt66() { return gamt().ReadUInt16(66); }
        /// <summary>
        /// Writes offset 66, the field that ReadIntAt66 reads.
        /// </summary>
        public void WriteIntAt64B(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(66,value); }
        public int ReadIntAt68() { return gamt().ReadInt16(68); }
        public void WriteIntAt68(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(68,value); }
        public int ReadIntAt70() { return gamt().ReadInt16(70); }
        public void WriteIntAt70(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(70,value); }
        public int ReadIntAt72() { return gamt().ReadInt16(72); }
        public void WriteIntAt72(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(72,value); }
        public int ReadIntAt74() { return gamt().ReadUInt16(74); }
        public void WriteIntAt74(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(74,value); }
        public int ReadIntAt76() { return gamt().ReadUInt16(76); }
        /// <summary>
        /// Writes offset 76, the field that ReadIntAt76 reads.
        /// </summary>
        public void WriteIntAt74B(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(76,value); }
        public long ReadLongAt78() { if(ReadIntAt0()==0) return 0L;return gamt().ReadUInt32(78); }
        /// <summary>
        /// Writes are not gated by offset 0. The bytes are stored even while that field is 0, but
        /// ReadLongAt78 reports 0 until the field becomes nonzero.
        /// </summary>
        public void WriteLongAt78(long value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt32BigEndian(78,value); }
        public long ReadLongAt82() { if(ReadIntAt0()==0) return 0L;return gamt().ReadUInt32(82); }
        public void WriteLongAt82(long value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt32BigEndian(82,value); }
        public RecordView.MaskEntry[] ReadMaskSet() { return RecordView.MaskSetCodec.DecodeMaskSet(ReadLongAt78(),ReadLongAt82()); }
        /// <summary>
        /// Only words[0] and words[1] are stored, at 78 and 82, so only entries below 64 reach the
        /// record.
        /// </summary>
        public void WriteMaskSet(RecordView.MaskEntry[] entries) { var words=RecordView.MaskSetCodec.EncodeMaskSet(entries);WriteLongAt78(words[0]);WriteLongAt82(words[1]); }
        public int ReadIntAt86() { return gamt().ReadInt16(86); }
        public void WriteIntAt86(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(86,value); }
        public int ReadIntAt88() { return gamt().ReadInt16(88); }
        public void WriteIntAt88(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16(88,value); }
        public int ReadIntAt90() { return gamt().ReadUInt16(90); }
        public void WriteIntAt90(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(90,value); }
        public int ReadIntAt92() { return gamt().ReadUInt16(92); }
        public void WriteIntAt92(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(92,value); }
        public int ReadIntAt94() { return gamt().ReadUInt16(94); }
        public void WriteIntAt94(int value) { ByteStreamWriter2 writer=gamu();writer.WriteUInt16BigEndian(94,value); }
    }

    /// <summary>
    /// Maps each FlagBit to one bit of an int by its numeric value; for example, bit 3 gives mask
    /// 8.
    /// </summary>
    internal sealed class FlagCodec
    {
        /// <summary>
        /// DecodeFlagBits walks this table. Its order sets the order of the decoded results, and
        /// only values listed in it can be decoded.
        /// </summary>
        private static RecordView.FlagBit[] flagBits;
        public static int ToBitMask(RecordView.FlagBit bit) { int mask=1;return mask<<(int)bit; }
        /// <summary>
        /// Keeps each listed bit whose mask is set in the value. For example, value 5 with table
        /// entries 0, 1 and 2 yields 0 and 2, and value 0 yields an empty array.
        /// </summary>
        public static RecordView.FlagBit[] DecodeFlagBits(int value) { List<RecordView.FlagBit> result=new List<RecordView.FlagBit>();foreach(var bit in flagBits){if((value&ToBitMask(bit))==ToBitMask(bit))result.Add(bit);}return result.ToArray(); }
        /// <summary>
        /// ORs the masks together, so duplicates and order have no effect and an empty array
        /// encodes to 0.
        /// </summary>
        public static int EncodeFlagBits(RecordView.FlagBit[] bits) { int value=0;foreach(var bit in bits)value|=ToBitMask(bit);return value; }
    }

    internal sealed class IndexSetCodec
    {
        /// <summary>
        /// DecodeIndexSet reads this table, and the sequence of its entries decides which word and
        /// bit each entry is matched against.
        /// </summary>
        private static RecordView.IndexEntry[] indexEntries;
        public static RecordView.IndexEntry[] GetIndexEntries() { return indexEntries; }
        /// <summary>
        /// An index past the end of the table returns 125 cast to IndexEntry instead of throwing. A
        /// negative index still throws from the array access.
        /// </summary>
        public static RecordView.IndexEntry GetIndexEntry(int index) { int position=index;if(position>=indexEntries.Length)return (RecordView.IndexEntry)125;return indexEntries[index]; }

        public static RecordView.IndexEntry[] DecodeIndexSet(long first, long second, long third, long fourth)
        {
            int bit,word;
            List<RecordView.IndexEntry> result=new List<RecordView.IndexEntry>();
            long[] words={first,second,third,fourth};
            bit=0;
            // Starting at -1 makes the first entry, which must be a multiple of 32, step into word
            // 0.
            word=-1;
            foreach(var entry in indexEntries)
            {
                // The word and bit come from the table's sequence, not from the entry's value.
                // Each entry that is a multiple of 32 opens the next word at bit 0, and every
                // other entry takes the next bit. With entries 0 through 33, entry 32 maps to word
                // 1 bit 0 and entry 33 to word 1 bit 1, which matches EncodeIndexSet when the
                // table is contiguous.
                if((int)entry%32==0){bit=0;word++;}else bit++;
                // An entry is kept when its bit is set. The words came from unsigned 32-bit reads,
                // so only bits 0 to 31 carry data.
                if((words[word]&(1L<<bit))==(1L<<bit))result.Add(entry);
            }
            return result.ToArray();
        }

        public static long[] EncodeIndexSet(RecordView.IndexEntry[] entries)
        {
            long[] words=new long[4];
            foreach(var entry in entries)
            {
                // Entry 33 gives word 1. Values of 128 or more index past the four words and throw
                // IndexOutOfRangeException.
                int word=(int)entry/32;
                // Because % binds tighter than <<, this computes 1L << ((int)entry % 32), so entry
                // 33 gives mask 2.
                long mask=1L<<(int)entry % 32;
                words[word]|=mask;
            }
            return words;
        }
    }

    internal sealed class MaskSetCodec
    {
        private static RecordView.MaskEntry[] maskEntries;
        public static RecordView.MaskEntry[] GetMaskEntries() { return maskEntries; }
        /// <summary>
        /// An index past the end of the table returns 63 cast to MaskEntry.
        /// </summary>
        public static RecordView.MaskEntry GetMaskEntry(int index) { int position=index;if(position>=maskEntries.Length)return (RecordView.MaskEntry)63;return maskEntries[index]; }

        public static RecordView.MaskEntry[] DecodeMaskSet(long first, long second)
        {
            int bit,word;
            List<RecordView.MaskEntry> result=new List<RecordView.MaskEntry>();
            // Only two words exist here, so the table must not open a third word. An entry of 64
            // or more that is a multiple of 32 would make words[word] go out of range.
            long[] words={first,second};
            bit=0;
            word=-1;
            foreach(var entry in maskEntries)
            {
                // Words and bits are assigned by table sequence, in the same way as in
                // DecodeIndexSet.
                if((int)entry%32==0){bit=0;word++;}else bit++;
                if((words[word]&(1L<<bit))==(1L<<bit))result.Add(entry);
            }
            return result.ToArray();
        }

        public static long[] EncodeMaskSet(RecordView.MaskEntry[] entries)
        {
            // Allocates four words, as EncodeIndexSet does. Entries 64 through 127 go into words 2
            // and 3, which WriteMaskSet does not store.
            long[] words=new long[4];
            foreach(var entry in entries)
            {
                int word=(int)entry/32;
                long mask=1L<<(int)entry % 32;
                words[word]|=mask;
            }
            return words;
        }
    }

    /// <summary>
    /// Uses the same one-bit-per-value scheme as FlagCodec, applied to the field at offset 8.
    /// </summary>
    internal sealed class FlagValueCodec
    {
        private static RecordView.FlagValue[] flagValues;
        public static int ToFlagMask(RecordView.FlagValue flag) { int mask=1;return mask<<(int)flag; }
        /// <summary>
        /// Results follow the order of the flagValues table, and set bits not listed in it are
        /// dropped.
        /// </summary>
        public static RecordView.FlagValue[] DecodeFlagValues(int value) { List<RecordView.FlagValue> result=new List<RecordView.FlagValue>();foreach(var flag in flagValues){if((value&ToFlagMask(flag))==ToFlagMask(flag))result.Add(flag);}return result.ToArray(); }
        public static int EncodeFlagValues(RecordView.FlagValue[] flags) { int value=0;foreach(var flag in flags)value|=ToFlagMask(flag);return value; }
        /// <summary>
        /// IsEmpty checks the decoded array and IsZero checks the raw int. A null array throws on
        /// Length.
        /// </summary>
        public static bool IsEmpty(RecordView.FlagValue[] flags) { return flags.Length==0; }
        public static bool IsZero(int value) { return value==0; }
    }
}
