/*
 * Decodes a fixed-layout binary record of stream properties into typed fields that the getters
 * expose. ReadFields overrides the base class hook and reads the fields in one fixed order.
 * Because the setters are private, that method is the only place the state is filled. The record
 * kind is marked by the GUID constant that GetObjectGuid returns.
 */
using System;
using GalnoRas.Metadata.Formats.Video;

internal sealed class ExtendedStreamRecord : BinaryObject
{
    private ulong _firstTimestamp;

    private ulong _secondTimestamp;

    private uint _firstRate;

    private uint _secondRate;

    private uint _firstBufferFill;

    private uint _alternateRate;

    private uint _alternateBufferSize;

    private uint _alternateBufferFill;

    private uint _maxObjectSize;

    private AsfExtendedStreamPropertyFlags _flags;

    private ushort _streamNumber;

    private ushort _languageIndex;

    private ulong _frameTime;

    private ushort _nameCount;

    private ushort _payloadCount;

    /// <summary>
    /// GetObjectGuid returns this one shared constant for every instance, so it marks the record
    /// kind and not a single record.
    /// </summary>
    public static readonly Guid ObjectGuid = new Guid("{14E6A5CB-C672-4332-8399-A96952065B5A}");

    public override Guid GetObjectGuid()
    {
        return ObjectGuid;
    }

    public ulong GetFirstTimestamp()
    {
        return _firstTimestamp;
    }

    /// <summary>
    /// The setters are private, so values come only from ReadFields; until it runs, every getter
    /// returns zero.
    /// </summary>
    private void SetFirstTimestamp(ulong _firstTimestamp)
    {
        this._firstTimestamp = _firstTimestamp;
    }

    public ulong GetSecondTimestamp()
    {
        return _secondTimestamp;
    }

    private void SetSecondTimestamp(ulong _secondTimestamp)
    {
        this._secondTimestamp = _secondTimestamp;
    }

    public uint GetFirstRate()
    {
        return _firstRate;
    }

    private void SetFirstRate(uint _firstRate)
    {
        this._firstRate = _firstRate;
    }

    public uint GetSecondRate()
    {
        return _secondRate;
    }

    private void SetSecondRate(uint _secondRate)
    {
        this._secondRate = _secondRate;
    }

    public uint GetFirstBufferFill()
    {
        return _firstBufferFill;
    }

    private void SetFirstBufferFill(uint _firstBufferFill)
    {
        this._firstBufferFill = _firstBufferFill;
    }

    public uint GetAlternateRate()
    {
        return _alternateRate;
    }

    private void SetAlternateRate(uint _alternateRate)
    {
        this._alternateRate = _alternateRate;
    }

    public uint GetAlternateBufferSize()
    {
        return _alternateBufferSize;
    }

    private void SetAlternateBufferSize(uint _alternateBufferSize)
    {
        this._alternateBufferSize = _alternateBufferSize;
    }

    public uint GetAlternateBufferFill()
    {
        return _alternateBufferFill;
    }

    private void SetAlternateBufferFill(uint _alternateBufferFill)
    {
        this._alternateBufferFill = _alternateBufferFill;
    }

    public uint GetMaxObjectSize()
    {
        return _maxObjectSize;
    }

    private void SetMaxObjectSize(uint _maxObjectSize)
    {
        this._maxObjectSize = _maxObjectSize;
    }

    public AsfExtendedStreamPropertyFlags GetFlags()
    {
        return _flags;
    }

    private void SetFlags(AsfExtendedStreamPropertyFlags _flags)
    {
        this._flags = _flags;
    }

    public ushort GetStreamNumber()
    {
        return _streamNumber;
    }

    private void SetStreamNumber(ushort _streamNumber)
    {
        this._streamNumber = _streamNumber;
    }

    public ushort GetLanguageIndex()
    {
        return _languageIndex;
    }

    private void SetLanguageIndex(ushort _languageIndex)
    {
        this._languageIndex = _languageIndex;
    }

    public ulong GetFrameTime()
    {
        return _frameTime;
    }

    private void SetFrameTime(ulong _frameTime)
    {
        this._frameTime = _frameTime;
    }

    public ushort GetNameCount()
    {
        return _nameCount;
    }

    private void SetNameCount(ushort _nameCount)
    {
        this._nameCount = _nameCount;
    }

    public ushort GetPayloadCount()
    {
        return _payloadCount;
    }

    private void SetPayloadCount(ushort _payloadCount)
    {
        this._payloadCount = _payloadCount;
    }

    /// <summary>
    /// Reads 64 bytes in all: two 8-byte timestamps, seven 4-byte values, 4-byte flags, two 2-byte
    /// numbers, an 8-byte frame time and two 2-byte counts. Each read moves the reader forward, so
    /// reordering or dropping a line shifts every later field.
    /// </summary>
    protected override void ReadFields(BinaryStreamReader reader)
    {
        // Byte order of each multi-byte value is whatever the reader applies; nothing here swaps
        // bytes.
        SetFirstTimestamp(reader.ReadUInt64());
        SetSecondTimestamp(reader.ReadUInt64());
        SetFirstRate(reader.ReadUInt32());
        SetSecondRate(reader.ReadUInt32());
        SetFirstBufferFill(reader.ReadUInt32());
        SetAlternateRate(reader.ReadUInt32());
        SetAlternateBufferSize(reader.ReadUInt32());
        SetAlternateBufferFill(reader.ReadUInt32());
        SetMaxObjectSize(reader.ReadUInt32());
        // The raw 32-bit word is cast without any check, so bits that the flags enum does not name
        // stay in the value.
        SetFlags((AsfExtendedStreamPropertyFlags) reader.ReadUInt32());
        SetStreamNumber(reader.ReadUInt16());
        SetLanguageIndex(reader.ReadUInt16());
        SetFrameTime(reader.ReadUInt64());
        // Only the two counts are read; this method does not read the entries they count, so the
        // reader stops right after the payload count.
        SetNameCount(reader.ReadUInt16());
        SetPayloadCount(reader.ReadUInt16());
    }
}
