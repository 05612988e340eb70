/*
 * Holds a data block whose payload is read as big-endian 16-bit values. LoadFrom seeks to
 * GetLength(), keeps GetBlockSize() raw bytes in data and decodes them into values, and the
 * accessors call Load through GetShortValues before use. Serialize writes the raw bytes when the
 * block owns its source and otherwise uses the base.
 */
using System.IO;

internal sealed class ShortTableResource : DataBlock7
{
    internal byte[] data;

    private short[] values;

    public static string GetTagName()
    {
        return StringDecoder2.GetString(1580469377);
    }

    public short[] GetShortValues()
    {
        Load();
        return values;
    }

    internal override void ReadHeader(BigEndianReader reader)
    {
        base.ReadHeader(reader);
    }

    internal override void LoadFrom(BigEndianReader reader)
    {
        base.LoadFrom(reader);
        reader.Seek(GetLength());
        data = reader.ReadBytes((int)GetBlockSize());
        using (BigEndianReader valueReader = new BigEndianReader(new ByteArrayStream2(data)))
        {
            // With an odd byte count the last byte is never read: 5 bytes give 2 values, because
            // the loop stops once fewer than 2 bytes remain.
            values = new short[data.Length / 2];
            int index = 0;
            while (valueReader.GetPosition() < data.Length - 1)
            {
                values[index++] = valueReader.ReadShort();
            }
        }
    }

    internal short GetShortAt(int index)
    {
        // An index past the end reads as 0, and a write to it is ignored; a negative index reaches
        // the array and throws IndexOutOfRangeException.
        if (index < GetShortValues().Length)
        {
            return GetShortValues()[index];
        }

        return 0;
    }

    internal void SetShortAt(int index, short value)
    {
        if (index < GetShortValues().Length)
        {
            GetShortValues()[index] = value;
        }
    }

    internal override void Serialize(out byte[] buffer, out uint offset, out uint length)
    {
        FontWriter3 writer;
        if (GetOwnsSource())
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (writer = new FontWriter3(stream, true))
                {
                    if (data != null)
                    {
                        writer.WriteBytes(data);
                    }

                    FinishWrite(writer, stream, out buffer, out offset, out length);
                }
            }
        }
        else
        {
            base.Serialize(out buffer, out offset, out length);
        }
    }
}
