/*
 * Describes one record found in a binary stream by its name, byte length, payload and stream
 * position, and reports its length rounded up to an even byte count and a header size of 8 that
 * subclasses may override.
 */
using System.Globalization;

internal class BinaryRecord
{
    private string name;
    private uint length;
    private byte[] data;
    private long position;

    public BinaryRecord(long position, string name, uint length, byte[] data)
    {
        // Only the payload is null-checked, so the name may be null.
        ArgumentGuard.ThrowIfNull(data, StringTable.GetTagName(-510266532));
        SetPosition(position);
        SetName(name);
        SetLength(length);
        SetData(data);
    }

    public string Name()
    {
        return name;
    }

    protected void SetName(string value)
    {
        name = value;
    }

    public uint Length()
    {
        return length;
    }

    private void SetLength(uint value)
    {
        length = value;
    }

    /// <summary>
    /// An odd Length gains one padding byte: a Length of 7 gives 8, while a Length of 8 stays 8.
    /// </summary>
    public uint GetPaddedLength()
    {
        if (NumberMath.IsEven(Length()))
        {
            return Length();
        }

        return Length() + 1;
    }

    public virtual long GetHeaderSize()
    {
        return 8;
    }

    public byte[] Data()
    {
        return data;
    }

    private void SetData(byte[] value)
    {
        data = value;
    }

    public long Position()
    {
        return position;
    }

    private void SetPosition(long value)
    {
        position = value;
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510353160), Name(), Position(), Length());
    }
}
