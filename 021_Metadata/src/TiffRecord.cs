/// <summary>
/// Parses a record from a StreamElementReader and exposes its parts through getters. ParseRecord
/// reads a 16-bit value and then one byte. If that byte is non-zero it returns null without reading
/// further. Otherwise it reads size minus 3 more bytes (for size 10, seven) and stores them with
/// the caller's long value. ParseLongValue is separate: it returns the reader's length
/// reinterpreted as unsigned, so a negative length becomes a very large value.
/// </summary>
internal sealed class TiffRecord
{
    #region  Fields 
    private ulong longValue;
    private short shortValue;
    private byte byteValue;
    private byte[] byteValues;
    #endregion
    #region  Properties 
    public ulong ReadLongValue()
    {
        return longValue;
    }

    private void SetLongValue(ulong value)
    {
        longValue = value;
    }

    public short ReadShortValue()
    {
        return shortValue;
    }

    private void SetShortValue(short value)
    {
        shortValue = value;
    }

    public byte ReadByteValue()
    {
        return byteValue;
    }

    private void SetByteValue(byte value)
    {
        byteValue = value;
    }

    public byte[] ReadByteValues()
    {
        return byteValues;
    }

    private void SetByteValues(byte[] value)
    {
        byteValues = value;
    }
    #endregion
    #region  Methods 
    public static ulong ParseLongValue(StreamElementReader reader)
    {
        long length = reader.ReadLength();
        return (ulong)length;
    }

    public static TiffRecord ParseRecord(StreamElementReader reader, int size, ulong value)
    {
        short shortPart = reader.ReadInt16();
        byte bytePart = reader.ReadByteValue();
        if (bytePart != 0)
        {
            return null;
        }
        byte[] data = reader.ReadBytes(size - 3);
        TiffRecord record = new TiffRecord();
        record.SetLongValue(value);
        record.SetShortValue(shortPart);
        record.SetByteValue(bytePart);
        record.SetByteValues(data);
        return record;
    }
    #endregion
}
