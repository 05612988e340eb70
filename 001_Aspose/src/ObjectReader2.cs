/*
 * Reads one record from a stream and turns it into a typed EncodedBlock. Each record starts with a
 * size and flag bits, followed by a type byte and a payload. ReadObject checks the size against a
 * per-reader limit and a global cap, then reads the type byte and the payload. A short read is
 * accepted only for a few fixed-width types. It then builds the matching record object from the
 * type. Each call advances the shared stream, so records must be read one after another in order.
 */
using System;
using System.IO;

internal sealed class ObjectReader2
{
    private readonly Stream stream;
    /// <summary>
    /// Size limit for this reader, but only enforced on records larger than 2048 bytes.
    /// </summary>
    private readonly int expectedClass;

    /// <summary>
    /// This limit comes from a size value read from the stream itself, so building the reader
    /// consumes that value before any record is read.
    /// </summary>
    public ObjectReader2(Stream stream) : this(stream, BufferUtil.ReadSize(stream))
    {
    }

    public ObjectReader2(Stream stream, int expectedClass)
    {
        this.stream = stream;
        this.expectedClass = expectedClass;
    }

    /// <summary>
    /// Hard cap applied to every record, whatever expectedClass is.
    /// </summary>
    public static readonly int MaxObjectSize = 2097152;

    public EncodedBlock ReadObject()
    {
        byte[] data;
        bool isContinued, is16BitUnicode;
        EncodedBlock retval;
        RecordType biffType;

        // The size counts the type byte plus the payload, and the flags describe how the record is
        // stored.
        uint size = BufferUtil.ReadSize(stream, out BufferUtil.ReadFlags option);

        if ((option & BufferUtil.ReadFlags.IsStreamPosition) == BufferUtil.ReadFlags.IsStreamPosition)
        {
            // Returns null without reading a type byte or payload, so callers must check for null
            // before using the result.
            return null;
        }

        if ((option & BufferUtil.ReadFlags.IsNonSequential) == BufferUtil.ReadFlags.IsNonSequential)
            throw new InvalidFileFormatException(StringTable.GetString(-301785161));

        if (size < 1)
            throw new InvalidFileFormatException(StringTable.GetString(-301785096));

        // Both tests must be true to reject. With expectedClass 100, a size of 1000 passes because
        // it is not above 2048, while a size of 3000 is rejected.
        if (size > expectedClass && size > 2048)
            throw new InvalidFileFormatException(String.Format(StringTable.GetString(-301785123), size, expectedClass));

        if (size > MaxObjectSize)
            throw new InvalidFileFormatException(String.Format(StringTable.GetString(-301785310), size, MaxObjectSize));

        isContinued = (option & BufferUtil.ReadFlags.IsContinued) == BufferUtil.ReadFlags.IsContinued;

        byte ch = BufferUtil.ReadByte(stream);
        // The type byte was already taken, so the payload is one byte shorter than the size. A
        // size of 5 gives a 4-byte payload.
        data = new byte[size - 1];
        int bytesRead = StreamUtil.ReadFully(stream, data);

        // The high bit is a flag and the low seven bits give the type. A type byte of 0x85 sets
        // the flag and gives type 5.
        is16BitUnicode = (ch & 0x80) != 0;
        biffType = (RecordType)(ch & 0x7F);

        // On a short read, only these four types can recover, and only when exactly their fixed
        // width was read. Every other type fails with EndOfStreamException.
        if (bytesRead != data.Length)
        {
            switch (biffType)
            {
                case RecordType.DateTime:
                    data = ConfirmRecordLength(data, 4, bytesRead, StringTable.GetString(-301785250));
                    break;

                case RecordType.Integer:
                    data = ConfirmRecordLength(data, 8, bytesRead, StringTable.GetString(-301785928));
                    break;

                case RecordType.UInt:
                    data = ConfirmRecordLength(data, 4, bytesRead, StringTable.GetString(-301785941));
                    break;

                case RecordType.FourByte:
                    data = ConfirmRecordLength(data, 4, bytesRead, StringTable.GetString(-301785969));
                    break;

                default:
                    throw new EndOfStreamException(StringTable.GetString(-301785873));
            }
        }

        // An ArgumentException thrown while building a record is rethrown as a format error, with
        // the original exception kept as the inner exception.
        try
        {
            switch (biffType)
            {
                case RecordType.DateTime:
                    retval = new DateTimeField(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.BoolTrimmedBlob:
                    retval = new BoolTrimmedBlobElement(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.UInt:
                    retval = new UIntRecord(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.FourByte:
                    retval = new FourByteRecord(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.Bool:
                    retval = new BoolRecord(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.BoolBytes:
                    retval = new BoolBytesRecord(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.FlagByteString:
                    retval = new FlagByteString(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.Integer:
                    retval = new IntegerRecord2(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.TwoByte:
                    retval = new TwoByteValue(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.IntArray1:
                case RecordType.IntArray2:
                case RecordType.IntArray3:
                case RecordType.IntArray4:
                    retval = new IntArrayValues(biffType, is16BitUnicode, isContinued, data);
                    break;

                case RecordType.BoolIntValue:
                    retval = new BoolIntValueElement(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.TextPayload:
                    retval = new TextPayload(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.FlagRecord:
                    retval = new FlagRecord2(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.BoolText:
                    retval = new BoolTextElement(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.ContentPayload:
                    retval = new ContentPayload(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.NullTerminatedString:
                    retval = new NullTerminatedString(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.TextToken:
                    retval = new TextToken(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.PrefixedData:
                    retval = new PrefixedDataRecord(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.Prefixed:
                    retval = new PrefixedRecord(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.TypedPayload:
                    retval = new TypedPayload(is16BitUnicode, isContinued, data);
                    break;

                case RecordType.ByteBlock:
                    retval = new ByteBlockRecord2(is16BitUnicode, isContinued, data);
                    break;

                // Unknown types fall through to the generic block built below, so they are kept
                // rather than rejected.
                default:
                    retval = null;
                    break;
            }
        }
        catch (ArgumentException e)
        {
            throw new InvalidFileFormatException(StringTable.GetString(-301785905), e);
        }

        if (retval == null)
        {
            // The data is passed along unparsed, together with its type and flags.
            return new EncodedBlock(biffType, is16BitUnicode, isContinued, data);
        }
        return retval;
    }

    /// <summary>
    /// Throws unless the bytes actually read match the type's fixed width. If they match, returns a
    /// new array holding just those leading bytes. For example, a DateTime record declared with a
    /// 9-byte payload but 4 bytes read is trimmed to 4 bytes.
    /// </summary>
    private static byte[] ConfirmRecordLength(byte[] buff, int expected, int actual, string paramType)
    {
        if (actual != expected)
        {
            throw new EndOfStreamException(StringTable.GetString(-301786078) + paramType + StringTable.GetString(-301786095));
        }
        // The rest of the oversized buffer was never filled, so it is dropped.
        return ArrayCopier.CopyRange(buff, 0, expected);
    }
}
