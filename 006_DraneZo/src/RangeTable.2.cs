/// <summary>
/// Maps a code to a byte value either by direct index into a table (format 0) or by scanning
/// consecutive ranges (format 3), caching the last matched range in the public Run fields; any
/// other format yields 0.
/// </summary>
internal sealed class RangeTable
{
    private byte[] table;

    private byte format;

    public uint RunStart;

    public uint RunLength;

    public byte RunValue;

    private uiu owner;

    internal RangeTable(uiu owner)
    {
        this.owner = owner;
    }

    public byte[] GetTable()
    {
        return table;
    }

    public void SetTable(byte[] value)
    {
        table = value;
    }

    public byte GetFormat()
    {
        return format;
    }

    public void SetFormat(byte value)
    {
        format = value;
    }

    internal uiu GetOwner()
    {
        return owner;
    }

    public byte LookupValue(int code)
    {
        byte value = 0;
        if (format == 0)
        {
            value = table[code];
        }
        else if (format == 3)
        {
            // The unsigned wrap makes codes below RunStart fail this test; RunLength starts at 0,
            // so the first lookup always scans.
            if ((uint)(code - (long)RunStart) < RunLength)
            {
                value = RunValue;
            }
            else
            {
                int length = table.Length;
                // Entries start after two bytes; each is a value byte then a big-endian 16-bit
                // exclusive end, with each range starting at the previous end, e.g. 05 00 10 maps
                // codes 0 to 15 to 5. A code that no range covers returns 0.
                int position = 2;
                uint start = 0;
                do
                {
                    if (code < start)
                    {
                        break;
                    }

                    byte runValue = table[position];
                    position++;
                    uint end = (uint)(ushort)(table[position] << 8) | table[position + 1];
                    position += 2;
                    if (code < end)
                    {
                        value = runValue;
                        RunStart = start;
                        RunLength = end - start;
                        RunValue = runValue;
                        break;
                    }

                    start = end;
                }
                while (position < length);
            }
        }

        return value;
    }
}
