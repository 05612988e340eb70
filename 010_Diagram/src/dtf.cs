using Aspose.Diagram;

sealed class ByteFlagPart : TextNodeBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ByteFlagPart" /> class.
    /// </summary>
    public ByteFlagPart() :
        base(0, IXConst.BOOK_FLAGS_DATA32, 16561)
    {
    }

    /// <summary>
    /// Gets the flag value.
    /// </summary>
    /// <returns>
    /// The flag value.
    /// </returns>
    protected override byte GetOpacity()
    {
        // Every instance reports this same fixed byte.
        return 0x7A;
    }
}

/// <summary>
/// Class ExtendedProperties.
/// </summary>
internal sealed class MetafileRecord
{
    /// <summary>
    /// The property length.
    /// </summary>
    private int dataLength;

    /// <summary>
    /// The size of packet
    /// </summary>
    private uint size;

    /// <summary>
    /// The property identifier.
    /// </summary>
    private RecordType recordType;

    /// <summary>
    /// The extended data.
    /// </summary>
    private byte[] payload;

    /// <summary>
    /// Mark the extend data contain password
    /// </summary>
    private bool hasSignature;

    /// <summary>
    /// Binary reader of extend data
    /// </summary>
    private System.IO.BinaryReader payloadReader;

    /// <summary>
    /// Initializes a new instance of the <see cref="MetafileRecord"/> class.
    /// </summary>
    public MetafileRecord()
    {
    }

    /// <summary>
    /// Initializes the specified reader.
    /// </summary>
    internal void ReadHeader(System.IO.BinaryReader reader)
    {
        size = reader.ReadUInt32();
        recordType = (RecordType)reader.ReadUInt16();

        // there is at least 2 bytes for the size field which we ignore
        dataLength = LimitToRemaining(reader, ((long)size - 3) * 2);
        // The header fields take 6 bytes, three 2-byte units, and size counts those units. Size 10
        // gives (10 − 3) × 2 = 14 payload bytes; a size under 3 gives a negative length, which is
        // clamped to 0.
        payload = reader.ReadBytes(dataLength);
    }

    /// <summary>
    /// Initializes the specified reader.
    /// </summary>
    internal void ReadExtendedHeader(System.IO.BinaryReader reader)
    {
        // Fewer than 8 bytes left means there is no header; record type 0 marks the block empty
        // for IsEmpty.
        if (reader.BaseStream.Position + 8 > reader.BaseStream.Length)
        {
            /* return a dummy extended properties block */
            recordType = 0;
            return;
        }

        recordType = (RecordType)reader.ReadUInt32();
        size = reader.ReadUInt32();
        // size includes its own 8-byte header, so size 20 leaves 12 data bytes. Anything under 8
        // is marked empty.
        if (size < 8)
        {
            /* return a dummy extended properties block */
            recordType = 0;
            return;
        }

        // size is the size of the header + the size of data field
        dataLength = LimitToRemaining(reader, (long)size - 8);
        if (dataLength > 0)
        {
            payload = reader.ReadBytes(dataLength);
            // ReadBytes can return fewer bytes at the end of the stream, so the length follows
            // what was actually read.
            dataLength = payload.Length;

            //need to parse the extern data further
            if (GetRecordType() == RecordType.PASSWORD && GetDataLength() >= 8)
            {
                // The payload is copied into a memory stream and rewound to its start; at least 8
                // bytes guarantees both Int32 reads fit. The first is skipped and the second is
                // compared with a fixed marker.
                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                stream.Write(payload, 0, GetDataLength());
                stream.Position -= GetDataLength();
                payloadReader = new System.IO.BinaryReader(stream);
                payloadReader.ReadInt32();
                int headerData = payloadReader.ReadInt32();
                hasSignature = headerData == 0x2B464D45;
            }
        }
    }

    /// <summary>
    /// Limits a data length to the bytes left in the stream.
    /// </summary>
    private static int LimitToRemaining(System.IO.BinaryReader reader, long length)
    {
        if (length < 0)
        {
            return 0;
        }

        // Only seekable streams are clamped to the remaining bytes. Otherwise the requested length
        // stands, capped at int.MaxValue.
        if (reader.BaseStream.CanSeek)
        {
            long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
            if (length > remaining)
            {
                length = remaining < 0 ? 0 : remaining;
            }
        }

        return length > int.MaxValue ? int.MaxValue : (int)length;
    }

    /// <summary>
    /// Determines whether this instance is terminator.
    /// </summary>
    internal bool IsEmpty()
    {
        return recordType == 0;
    }

    /// <summary>
    /// Determines whether this instance contain password.
    /// </summary>
    internal bool HasSignature()
    {
        return hasSignature;
    }

    /// <summary>
    /// Gets the length.
    /// </summary>
    internal int GetDataLength()
    {
        return dataLength;
    }

    /// <summary>
    /// Gets the property identifier.
    /// </summary>
    internal RecordType GetRecordType()
    {
        return recordType;
    }

    /// <summary>
    /// Gets the extended data.
    /// </summary>
    internal byte[] GetPayload()
    {
        return payload;
    }
}
