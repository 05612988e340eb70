/*
 * Reads and writes two kinds of binary data. StateRecord checks a fixed header template, reads a
 * payload whose middle field gives its kind, then a tick count and a 32-bit word whose low twelve
 * bits become separate flags, and writes them back in the same order. ChannelData stores
 * per-element values sparsely: each element has one flag byte whose bits 1, 2, 4, 8 and 16 say
 * which of five arrays holds a value for it. ChannelBuilder fills those arrays, Save and Load
 * stream them as count-prefixed sections, and ChannelIndex maps element positions to array slots
 * after optionally dropping empty elements.
 */
using System;

internal sealed partial class StateRecord : BinaryRecord10
{
    private long _ticks;
    /// <summary>
    /// Each _flagBitN field holds the bit of value N in the flags word, so the twelve fields cover
    /// bits 0 to 11.
    /// </summary>
    private bool _flagBit1;
    private bool _flagBit2;
    private bool _flagBit4;
    private bool _flagBit8;
    private bool _flagBit16;
    private bool _flagBit32;
    private bool _flagBit64;
    private bool _flagBit128;
    private bool _flagBit256;
    private bool _flagBit512;
    private bool _flagBit1024;
    private bool _flagBit2048;
    /// <summary>
    /// Taken from the payload's middle field; reading folds Legacy into Standard.
    /// </summary>
    private RecordKind _kind;
    private PackedHeader3 _payload = new PackedHeader3();

    public StateRecord()
    {
        _payload = new PackedHeader3();
    }

    public PackedHeader3 GetPayload()
    {
        return _payload;
    }

    public void SetPayload(PackedHeader3 payload)
    {
        _payload = payload;
    }

    public long GetTicks()
    {
        return _ticks;
    }

    public void SetTicks(long aTicks)
    {
        _ticks = aTicks;
    }

    internal bool GetFlagBit1()
    {
        return _flagBit1;
    }

    internal void SetFlagBit1(bool value)
    {
        _flagBit1 = value;
    }

    internal bool GetFlagBit2()
    {
        return _flagBit2;
    }

    internal void SetFlagBit2(bool value)
    {
        _flagBit2 = value;
    }

    internal bool GetFlagBit4()
    {
        return _flagBit4;
    }

    internal void SetFlagBit4(bool value)
    {
        _flagBit4 = value;
    }

    internal bool GetFlagBit8()
    {
        return _flagBit8;
    }

    internal void SetFlagBit8(bool value)
    {
        _flagBit8 = value;
    }

    internal bool GetFlagBit16()
    {
        return _flagBit16;
    }

    internal void SetFlagBit16(bool value)
    {
        _flagBit16 = value;
    }

    internal bool GetFlagBit32()
    {
        return _flagBit32;
    }

    internal void SetFlagBit32(bool value)
    {
        _flagBit32 = value;
    }

    internal bool GetFlagBit64()
    {
        return _flagBit64;
    }

    internal void SetFlagBit64(bool value)
    {
        _flagBit64 = value;
    }

    internal bool GetFlagBit128()
    {
        return _flagBit128;
    }

    internal void SetFlagBit128(bool value)
    {
        _flagBit128 = value;
    }

    internal bool GetFlagBit256()
    {
        return _flagBit256;
    }

    internal void SetFlagBit256(bool value)
    {
        _flagBit256 = value;
    }

    internal bool GetFlagBit512()
    {
        return _flagBit512;
    }

    internal void SetFlagBit512(bool value)
    {
        _flagBit512 = value;
    }

    internal bool GetFlagBit1024()
    {
        return _flagBit1024;
    }

    internal void SetFlagBit1024(bool value)
    {
        _flagBit1024 = value;
    }

    internal bool GetFlagBit2048()
    {
        return _flagBit2048;
    }

    internal void SetFlagBit2048(bool value)
    {
        _flagBit2048 = value;
    }

    internal RecordKind GetKind()
    {
        return _kind;
    }

    internal void SetKind(RecordKind value)
    {
        _kind = value;
    }

    /// <summary>
    /// Clears all twelve flags. The order does not matter, and ticks, kind and payload are left as
    /// they are.
    /// </summary>
    public void ResetFlags()
    {
        SetFlagBit1024(false);
        SetFlagBit2(false);
        SetFlagBit256(false);
        SetFlagBit8(false);
        SetFlagBit64(false);
        SetFlagBit128(false);
        SetFlagBit1(false);
        SetFlagBit512(false);
        SetFlagBit32(false);
        SetFlagBit2048(false);
        SetFlagBit16(false);
        SetFlagBit4(false);
    }

    /// <summary>
    /// Serves both to check incoming data and, through Build, to make the payload that WriteContent
    /// emits. A new instance is made on each call, so no shared copy can be altered.
    /// </summary>
    public static RecordFilter CreateHeader()
    {
        RecordFilter definition = new RecordFilter();
        definition.SetSecondShort(2);
        definition.SetInt(61450);
        definition.SetLong(8L);
        return definition;
    }

    protected override void ReadContent(System.IO.BinaryReader aReader)
    {
        // The stream must match the template before anything is stored; otherwise a
        // FormatException ends the read with this record's fields unchanged.
        if (!RecordFilter.Matches(CreateHeader(), aReader))
        {
            throw new FormatException(StringDecoder2.GetString(1579472019));
        }

        GetPayload().ReadFrom(aReader);
        SetKind((RecordKind)GetPayload().GetMid());
        // Because Legacy is mapped here, GetKind never reports Legacy after a read, and a rewrite
        // stores Standard.
        if (GetKind() == RecordKind.Legacy)
        {
            SetKind(RecordKind.Standard);
        }

        SetTicks(BinaryHelper.ReadUInt32(aReader));
        // Each bit below is tested on its own, and bits above 2048 are ignored; for example, 2065
        // (2048+16+1) sets FlagBit1, FlagBit16 and FlagBit2048.
        long flags = BinaryHelper.ReadUInt32(aReader);
        SetFlagBit1((flags & 1) == 1);
        SetFlagBit2((flags & 2) == 2);
        SetFlagBit4((flags & 4) == 4);
        SetFlagBit8((flags & 8) == 8);
        SetFlagBit16((flags & 16) == 16);
        SetFlagBit32((flags & 32) == 32);
        SetFlagBit64((flags & 64) == 64);
        SetFlagBit128((flags & 128) == 128);
        SetFlagBit256((flags & 256) == 256);
        SetFlagBit512((flags & 512) == 512);
        SetFlagBit1024((flags & 1024) == 1024);
        SetFlagBit2048((flags & 2048) == 2048);
    }

    protected override void WriteContent(System.IO.BinaryWriter aWriter)
    {
        // The payload is rebuilt from the template on every write, discarding whatever ReadContent
        // read, and only its middle field is set from the current kind.
        SetPayload(CreateHeader().Build());
        GetPayload().SetMid((short)GetKind());
        GetPayload().WriteTo(aWriter);
        BinaryHelper.WriteInt32(aWriter, GetTicks());
        // Convert.ToInt64 turns each flag into 0 or 1, which is shifted to its bit, mirroring
        // ReadContent's tests: FlagBit1, FlagBit16 and FlagBit2048 give 1 | 16 | 2048 = 2065.
        long flags = Convert.ToInt64(GetFlagBit1()) | Convert.ToInt64(GetFlagBit2()) << 1 | Convert.ToInt64(GetFlagBit4()) << 2 | Convert.ToInt64(GetFlagBit8()) << 3 | Convert.ToInt64(GetFlagBit16()) << 4 | Convert.ToInt64(GetFlagBit32()) << 5 | Convert.ToInt64(GetFlagBit64()) << 6 | Convert.ToInt64(GetFlagBit128()) << 7 | Convert.ToInt64(GetFlagBit256()) << 8 | Convert.ToInt64(GetFlagBit512()) << 9 | Convert.ToInt64(GetFlagBit1024()) << 10 | Convert.ToInt64(GetFlagBit2048()) << 11;
        BinaryHelper.WriteInt32(aWriter, flags);
    }
}

internal partial class ChannelData : System.ICloneable
{
    /// <summary>
    /// The five value arrays are sparse. Each holds items only for elements whose flag byte has the
    /// matching bit (1, 2, 4, 8 or 16), in element order, so an element's slot is the number of
    /// earlier elements with that bit.
    /// </summary>
    private float[] _firstValues;
    private float[] _secondValues;
    private float[] _thirdValues;
    private ChannelEntry[] _entries;
    /// <summary>
    /// One byte per element; its length is the element count and drives every lookup in
    /// ChannelIndex.
    /// </summary>
    private byte[] _flags;
    private PathDataCodec[] _indexedValues;

    /// <summary>
    /// Copies the builder's lists into new arrays, so later Add calls on the builder do not change
    /// this object.
    /// </summary>
    protected ChannelData(ChannelBuilder aBuilder)
    {
        _firstValues = aBuilder.GetFirstValues().ToArray();
        _secondValues = aBuilder.GetSecondValues().ToArray();
        _thirdValues = aBuilder.GetThirdValues().ToArray();
        _entries = aBuilder.GetEntries().ToArray();
        _flags = aBuilder.GetFlags().ToArray();
        _indexedValues = aBuilder.GetIndexedValues().ToArray();
    }

    internal PathDataCodec[] GetIndexedValues()
    {
        return _indexedValues;
    }

    /// <summary>
    /// Writes an Int32 count and then each float. Null is written as count 0, so null and empty
    /// arrays read back alike.
    /// </summary>
    private static void WriteFloatArray(float[] aFloatArray, System.IO.BinaryWriter aWriter)
    {
        if (aFloatArray == null)
        {
            aWriter.Write(0);
            return;
        }

        aWriter.Write(aFloatArray.Length);
        foreach (float x in aFloatArray)
        {
            aWriter.Write(x);
        }
    }

    private static void WriteByteArray(byte[] aByteArray, System.IO.BinaryWriter aWriter)
    {
        if (aByteArray == null)
        {
            aWriter.Write(0);
            return;
        }

        aWriter.Write(aByteArray.Length);
        aWriter.Write(aByteArray);
    }

    /// <summary>
    /// Each entry takes three Int32 values, which is the 12-byte element size that ReadEntriesArray
    /// checks against.
    /// </summary>
    private static void WriteEntriesArray(ChannelEntry[] aEntriesArray, System.IO.BinaryWriter aWriter)
    {
        if (aEntriesArray == null)
        {
            aWriter.Write(0);
            return;
        }

        aWriter.Write(aEntriesArray.Length);
        foreach (ChannelEntry x in aEntriesArray)
        {
            aWriter.Write(x.GetFirst());
            aWriter.Write(x.GetSecond());
            aWriter.Write(x.GetThird());
        }
    }

    /// <summary>
    /// Each item is written as version then thickness. ReadIndexedValuesArray reads them back as an
    /// Int32 and a Single, so the section round-trips only while those getters keep those types.
    /// </summary>
    private static void WriteIndexedValuesArray(PathDataCodec[] aIndexedValuesArray, System.IO.BinaryWriter aWriter)
    {
        if (aIndexedValuesArray == null)
        {
            aWriter.Write(0);
            return;
        }

        aWriter.Write(aIndexedValuesArray.Length);
        for (int i = 0; i < aIndexedValuesArray.Length; i++)
        {
            aWriter.Write(aIndexedValuesArray[i].GetVersion());
            aWriter.Write(aIndexedValuesArray[i].GetThickness());
        }
    }

    /// <summary>
    /// Rejects negative counts and, when the stream can seek, counts larger than the remaining
    /// bytes divided by the element size. With 100 bytes left and 12-byte entries at most 8 are
    /// allowed, so 9 throws InvalidDataException before any array is allocated. On a stream that
    /// cannot seek only the sign is checked.
    /// </summary>
    private static void CheckArrayLength(int aArrayLength, int aElementSize, System.IO.BinaryReader aReader)
    {
        System.IO.Stream stream = aReader.BaseStream;
        if (aArrayLength < 0 || (stream.CanSeek && aArrayLength > (stream.Length - stream.Position) / aElementSize))
        {
            throw new System.IO.InvalidDataException();
        }
    }

    /// <summary>
    /// A count of 0 returns without assigning, so the caller's existing array, possibly left over
    /// from an earlier load, is kept.
    /// </summary>
    private static void ReadFloatArray(ref float[] aFloatArray, System.IO.BinaryReader aReader)
    {
        int arrayLength = aReader.ReadInt32();
        if (arrayLength == 0)
        {
            return;
        }

        CheckArrayLength(arrayLength, sizeof(float), aReader);
        aFloatArray = new float[arrayLength];
        for (int i = 0; i < arrayLength; i++)
        {
            aFloatArray[i] = aReader.ReadSingle();
        }
    }

    private static void ReadEntriesArray(ref ChannelEntry[] aEntriesArray, System.IO.BinaryReader aReader)
    {
        int arrayLength = aReader.ReadInt32();
        if (arrayLength == 0)
        {
            return;
        }

        CheckArrayLength(arrayLength, 3 * sizeof(int), aReader);
        aEntriesArray = new ChannelEntry[arrayLength];
        for (int i = 0; i < arrayLength; i++)
        {
            ChannelEntry entry = new ChannelEntry();
            entry.SetFirst(aReader.ReadInt32());
            entry.SetSecond(aReader.ReadInt32());
            entry.SetThird(aReader.ReadInt32());
            aEntriesArray[i] = entry;
        }
    }

    private static void ReadIndexedValuesArray(ref PathDataCodec[] aIndexedValuesArray, System.IO.BinaryReader aReader)
    {
        int arrayLength = aReader.ReadInt32();
        if (arrayLength == 0)
        {
            return;
        }

        CheckArrayLength(arrayLength, sizeof(int) + sizeof(float), aReader);
        aIndexedValuesArray = new PathDataCodec[arrayLength];
        for (int i = 0; i < arrayLength; i++)
        {
            // Each PathDataCodec is created with a null argument and then given the version and
            // thickness read from the stream.
            aIndexedValuesArray[i] = new PathDataCodec(null);
            aIndexedValuesArray[i].SetVersion(aReader.ReadInt32());
            aIndexedValuesArray[i].SetThickness(aReader.ReadSingle());
        }
    }

    /// <summary>
    /// Write the channel data to a stream
    /// </summary>
    /// <param name="aWritableStream">A stream to write the data to</param>
    public void Save(System.IO.Stream aWritableStream)
    {
        // Sections go out in the order first, second and third values, entries, flags, indexed
        // values, which is the order Load reads them back.
        System.IO.BinaryWriter bw = new System.IO.BinaryWriter(aWritableStream);
        WriteFloatArray(_firstValues, bw);
        WriteFloatArray(_secondValues, bw);
        WriteFloatArray(_thirdValues, bw);
        WriteEntriesArray(_entries, bw);
        WriteByteArray(_flags, bw);
        WriteIndexedValuesArray(GetIndexedValues(), bw);
    }

    /// <summary>
    /// Read the channel data from a stream
    /// </summary>
    /// <param name="aReadableStream">A stream to read the data from</param>
    public void Load(System.IO.Stream aReadableStream)
    {
        // Reads into the existing fields in Save's order; a section with count 0 leaves that
        // field's previous value in place instead of clearing it.
        System.IO.BinaryReader br = new System.IO.BinaryReader(aReadableStream);
        ReadFloatArray(ref _firstValues, br);
        ReadFloatArray(ref _secondValues, br);
        ReadFloatArray(ref _thirdValues, br);
        ReadEntriesArray(ref _entries, br);
        // The flags section is read inline; a count of zero or below skips it and leaves _flags as
        // it was.
        int flagsLength = br.ReadInt32();
        if (flagsLength > 0)
        {
            CheckArrayLength(flagsLength, sizeof(byte), br);
            _flags = br.ReadBytes(flagsLength);
        }

        // The indexed values section is optional at the end. On a stream that cannot seek, its
        // presence cannot be checked first, so the read goes into a local and the field is
        // replaced only when it completes; running out of data keeps the old value.
        if (!aReadableStream.CanSeek)
        {
            PathDataCodec[] indexedValues = _indexedValues;
            try
            {
                ReadIndexedValuesArray(ref indexedValues, br);
                _indexedValues = indexedValues;
            }
            catch (System.IO.EndOfStreamException)
            {
            }
        }
        else if (aReadableStream.Position < aReadableStream.Length)
        {
            // A seekable stream is read only when bytes remain, so data written without this
            // section still loads.
            ReadIndexedValuesArray(ref _indexedValues, br);
        }
    }

    /// <summary>
    /// True only when the flags array is null, as after Clear; an empty array returns false.
    /// </summary>
    public bool HasNoFlags()
    {
        return _flags == null;
    }

    /// <summary>
    /// True when any element has bit 16, meaning it carries an indexed value.
    /// </summary>
    public bool HasSpecialFlag()
    {
        if (HasNoFlags())
        {
            return false;
        }

        foreach (byte flag in _flags)
        {
            if ((flag & 16) == 16)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Copies each array, but Array.Clone is shallow. The ChannelEntry and PathDataCodec objects
    /// are therefore shared with the original, and changes to them show in both.
    /// </summary>
    public object Clone()
    {
        ChannelData cloneObject = new ChannelData();
        cloneObject._flags = _flags == null ? null : (byte[])_flags.Clone();
        cloneObject._firstValues = _firstValues == null ? null : (float[])_firstValues.Clone();
        cloneObject._secondValues = _secondValues == null ? null : (float[])_secondValues.Clone();
        cloneObject._thirdValues = _thirdValues == null ? null : (float[])_thirdValues.Clone();
        cloneObject._entries = _entries == null ? null : (ChannelEntry[])_entries.Clone();
        cloneObject._indexedValues = _indexedValues == null ? null : (PathDataCodec[])_indexedValues.Clone();
        return cloneObject;
    }

    /// <summary>
    /// Nulls every section; afterwards HasNoFlags is true, and a ChannelIndex cannot be built from
    /// this object because it reads the flags length.
    /// </summary>
    internal void Clear()
    {
        _flags = null;
        _firstValues = null;
        _secondValues = null;
        _thirdValues = null;
        _entries = null;
        _indexedValues = null;
    }

    /// <summary>
    /// Gives access by element position over a private copy of the data, which Compact may shrink
    /// first.
    /// </summary>
    public class ChannelIndex
    {
        private int[] _firstIndices;
        private int[] _secondIndices;
        private int[] _thirdIndices;
        private int[] _entryIndices;
        private int[] _indexedValueIndices;
        private ChannelData _data;
        /// <summary>
        /// A list owned by the caller; Compact removes from it the original position of each
        /// element it drops.
        /// </summary>
        internal System.Collections.Generic.List<int> droppedIndices;

        public ChannelIndex(ChannelData aSource, int aLimit, System.Collections.Generic.List<int> aDroppedIndices = null)
        {
            droppedIndices = aDroppedIndices;
            // Works on a clone so compaction never alters the caller's ChannelData. The flags
            // array must be non-null, since its length sizes every map below.
            _data = (ChannelData)aSource.Clone();
            Compact(aLimit);
            _firstIndices = new int[_data._flags.Length];
            _secondIndices = new int[_data._flags.Length];
            _thirdIndices = new int[_data._flags.Length];
            _entryIndices = new int[_data._flags.Length];
            _indexedValueIndices = new int[_data._flags.Length];
            // For each element, every map stores the running count of earlier elements with that
            // bit, or -1 when the bit is clear. Flags [1, 3, 2] give first slots [0, 1, -1] and
            // second slots [-1, 0, 1].
            int firstCount = 0;
            int secondCount = 0;
            int thirdCount = 0;
            int entryCount = 0;
            int indexedValueCount = 0;
            for (int i = 0; i < _data._flags.Length; i++)
            {
                byte flag = _data._flags[i];
                if ((flag & 1) == 1)
                {
                    _firstIndices[i] = firstCount;
                    firstCount++;
                }
                else
                {
                    _firstIndices[i] = -1;
                }

                if ((flag & 2) == 2)
                {
                    _secondIndices[i] = secondCount;
                    secondCount++;
                }
                else
                {
                    _secondIndices[i] = -1;
                }

                if ((flag & 4) == 4)
                {
                    _thirdIndices[i] = thirdCount;
                    thirdCount++;
                }
                else
                {
                    _thirdIndices[i] = -1;
                }

                if ((flag & 8) == 8)
                {
                    _entryIndices[i] = entryCount;
                    entryCount++;
                }
                else
                {
                    _entryIndices[i] = -1;
                }

                if ((flag & 16) == 16)
                {
                    _indexedValueIndices[i] = indexedValueCount;
                    indexedValueCount++;
                }
                else
                {
                    _indexedValueIndices[i] = -1;
                }
            }
        }

        /// <summary>
        /// Counts the elements without an entry (bit 8) and, among them, the empty ones: flag 0, or
        /// flag exactly 1 with a stored first value of 0. Only when that count exceeds aLimit are
        /// the empty ones removed, rebuilding the flags and first values. Dropped elements carry no
        /// bit other than 1, so the other arrays stay aligned.
        /// </summary>
        private void Compact(int aLimit)
        {
            int count = 0;
            int emptyCount = 0;
            int firstPosition = 0;
            for (int i = 0; i < _data._flags.Length; i++)
            {
                if ((_data._flags[i] & 8) != 8)
                {
                    count++;
                    // The zero test reads the element's own slot in the first values, counted over
                    // the earlier elements with bit 1.
                    if (_data._flags[i] == 0 || _data._flags[i] == 1 && firstPosition < _data._firstValues.Length && _data._firstValues[firstPosition].Equals(0f))
                    {
                        emptyCount++;
                    }
                }

                // Must advance for every element with bit 1, whether kept or not, to stay on the
                // right slot in the first values.
                if ((_data._flags[i] & 1) == 1)
                {
                    firstPosition++;
                }
            }

            // For example, limit 2 with flags [1, 0, 3, 1] and first values [0, 5, 7]: four
            // elements lack bit 8 and two are empty, so the flags become [3, 1] and the first
            // values [5, 7].
            if (count > aLimit)
            {
                int position = 0;
                firstPosition = 0;
                System.Collections.Generic.List<float> keptFirstValues = new System.Collections.Generic.List<float>();
                // Sized by emptyCount; this pass drops exactly the elements the first pass counted
                // as empty, so position ends at this length.
                byte[] compactedFlags = new byte[_data._flags.Length - emptyCount];
                for (int i = 0; i < _data._flags.Length; i++)
                {
                    bool hasFirst = (_data._flags[i] & 1) == 1;
                    if (_data._flags[i] != 0)
                    {
                        // Keeps every non-zero flag except flag 1 whose first value is 0.
                        if (_data._flags[i] != 1 || firstPosition >= _data._firstValues.Length || !_data._firstValues[firstPosition].Equals(0f))
                        {
                            compactedFlags[position] = _data._flags[i];
                            position++;
                            if (hasFirst)
                            {
                                keptFirstValues.Add(_data._firstValues[firstPosition]);
                                firstPosition++;
                            }
                            continue;
                        }
                    }

                    if (hasFirst)
                    {
                        firstPosition++;
                    }

                    if (droppedIndices != null && droppedIndices.Contains(i))
                    {
                        droppedIndices.Remove(i);
                    }
                }

                _data._flags = compactedFlags;
                _data._firstValues = keptFirstValues.ToArray();
            }
        }

        public int GetCount()
        {
            return _data._flags.Length;
        }

        /// <summary>
        /// An element without a first value reads as -1f. The builder stores only first values of 0
        /// or more, so a negative result means there is none.
        /// </summary>
        public float GetFirstValue(int aIndex)
        {
            if (_firstIndices[aIndex] == -1)
            {
                return -1f;
            }

            return _data._firstValues[_firstIndices[aIndex]];
        }

        /// <summary>
        /// A missing second or third value reads as 0f, matching the builder, which stores only
        /// non-zero ones.
        /// </summary>
        public float GetSecondValue(int aIndex)
        {
            if (_secondIndices[aIndex] == -1)
            {
                return 0f;
            }

            return _data._secondValues[_secondIndices[aIndex]];
        }

        public float GetThirdValue(int aIndex)
        {
            if (_thirdIndices[aIndex] == -1)
            {
                return 0f;
            }

            return _data._thirdValues[_thirdIndices[aIndex]];
        }

        /// <summary>
        /// Missing entries and indexed values give null; any position outside 0 to GetCount()-1
        /// throws IndexOutOfRangeException.
        /// </summary>
        public ChannelEntry GetEntry(int aIndex)
        {
            if (_entryIndices[aIndex] == -1)
            {
                return null;
            }

            return _data._entries[_entryIndices[aIndex]];
        }

        public PathDataCodec GetIndexedValue(int aIndex)
        {
            if (_indexedValueIndices[aIndex] == -1)
            {
                return null;
            }

            return _data._indexedValues[_indexedValueIndices[aIndex]];
        }
    }

    /// <summary>
    /// Accumulates elements into parallel lists plus one flag byte each. The getters return the
    /// live lists, so changing them directly bypasses the flag bookkeeping.
    /// </summary>
    public sealed class ChannelBuilder
    {
        private System.Collections.Generic.List<float> firstValues = new System.Collections.Generic.List<float>();

        private System.Collections.Generic.List<float> secondValues = new System.Collections.Generic.List<float>();

        private System.Collections.Generic.List<float> thirdValues = new System.Collections.Generic.List<float>();

        private System.Collections.Generic.List<ChannelEntry> entries = new System.Collections.Generic.List<ChannelEntry>();

        private System.Collections.Generic.List<PathDataCodec> indexedValues = new System.Collections.Generic.List<PathDataCodec>();

        private System.Collections.Generic.List<byte> flags = new System.Collections.Generic.List<byte>();

        public ChannelBuilder()
        {
        }

        public System.Collections.Generic.List<ChannelEntry> GetEntries()
        {
            return entries;
        }

        public System.Collections.Generic.List<PathDataCodec> GetIndexedValues()
        {
            return indexedValues;
        }

        public System.Collections.Generic.List<float> GetFirstValues()
        {
            return firstValues;
        }

        public System.Collections.Generic.List<float> GetSecondValues()
        {
            return secondValues;
        }

        public System.Collections.Generic.List<float> GetThirdValues()
        {
            return thirdValues;
        }

        public System.Collections.Generic.List<byte> GetFlags()
        {
            return flags;
        }

        /// <summary>
        /// The shorter overloads fill missing parts with null or 0f, which Add treats as absent.
        /// </summary>
        public void Add(float first)
        {
            Add(null, first, 0f, 0f);
        }

        public void Add(float first, float second, float third)
        {
            Add(null, first, second, third);
        }

        public void Add(ChannelEntry entry, float first, float second, float third)
        {
            Add(entry, first, second, third, null);
        }

        public void Add(ChannelEntry entry, float first, float second, float third, PathDataCodec indexedValue)
        {
            // Stores the first value only when it is 0 or more (negatives and NaN are skipped),
            // second and third only when they differ from 0f, and the entry and indexed value only
            // when non-null, setting the matching bit each time. Add(null, 2f, 0f, 3f) stores 2
            // and 3 and appends flag 5.
            byte typeInfoFlags = 0;
            if (first >= 0f)
            {
                typeInfoFlags |= 1;
                firstValues.Add(first);
            }

            if (!second.Equals(0f))
            {
                typeInfoFlags |= 2;
                secondValues.Add(second);
            }

            if (!third.Equals(0f))
            {
                typeInfoFlags |= 4;
                thirdValues.Add(third);
            }

            if (entry != null)
            {
                typeInfoFlags |= 8;
                entries.Add(entry);
            }

            if (indexedValue != null)
            {
                typeInfoFlags |= 16;
                indexedValues.Add(indexedValue);
            }

            // A flag is appended on every call, even when it is 0, so element positions follow
            // call order.
            flags.Add(typeInfoFlags);
        }

        /// <summary>
        /// Builds a channel data object based on the fields in the builder
        /// </summary>
        public ChannelData Build()
        {
            // Returns null when no element stored anything, including when Add was never called.
            // Otherwise elements with flag 0 stay in place and keep their positions.
            bool containsElements = false;
            foreach (byte typeInfo in flags)
            {
                if (typeInfo != 0)
                {
                    containsElements = true;
                    break;
                }
            }

            if (!containsElements)
            {
                return null;
            }

            return new ChannelData(this);
        }
    }

    /// <summary>
    /// Three integers, written and read as Int32 values in the order first, second, third; a new
    /// entry starts as 1, 1, 0.
    /// </summary>
    public sealed class ChannelEntry
    {
        private int _third;
        private int _first = 1;
        private int _second = 1;

        public ChannelEntry()
        {
        }

        public int GetFirst()
        {
            return _first;
        }

        public void SetFirst(int value)
        {
            _first = value;
        }

        public int GetSecond()
        {
            return _second;
        }

        public void SetSecond(int value)
        {
            _second = value;
        }

        public int GetThird()
        {
            return _third;
        }

        public void SetThird(int value)
        {
            _third = value;
        }
    }
}
