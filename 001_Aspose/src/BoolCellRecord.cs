/*
 * Writes a boolean cell record straight to a stream: two fixed header bytes, an optional column,
 * the style index and the value byte.
 */
using System.IO;

internal sealed class BoolCellRecord : RecordBase
{
    internal BoolCellRecord()
    {
    }

    internal static void WriteHeader(Stream stream, bool withColumn, int column, int styleIndex, byte value)
    {
        // The array sizes fit when each WriteInt32 returns 4: 2+4+4+1 = 11 bytes with a column,
        // and 2+4+1 = 7 without.
        int offset = 2;
        byte[] data;
        if (withColumn)
        {
            data = new byte[11];
            data[0] = 3;
            data[1] = 9;
            offset += ValueConverter.WriteInt32(data, offset, column);
        }
        else
        {
            data = new byte[7];
            data[0] = 14;
            data[1] = 5;
        }
        offset += ValueConverter.WriteInt32(data, offset, styleIndex);
        data[offset++] = value;
        stream.Write(data, 0, offset);
    }
}
