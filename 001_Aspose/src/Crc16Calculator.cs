/*
 * Computes a table-driven checksum over byte arrays. The constructor fills a 256-entry table, and
 * each UpdateChecksum call folds more bytes into the running crc. That value starts at zero,
 * carries over between calls and is read with GetCrc.
 */
using System.Runtime.CompilerServices;
internal sealed class Crc16Calculator
{
    private uint[] table;
    private uint crc;
    internal Crc16Calculator()
    {
        table = new uint[256];
        BuildTable();
    }
    internal uint GetCrc()
    {
        return crc;
    }
    internal void BuildTable()
    {
        for (int index = 0; index < 256; index++)
        {
            uint entry = (uint)(index);
            entry = entry << 24;
            for (int bit = 0; bit < 8; bit++)
            {
                // Example: index 1 starts as 0x01000000 and reaches bit 31 after seven shifts. The
                // eighth shift drops it to zero before the XOR, so table[1] is 175.
                if ((entry & 2147483648u) != 0)
                {
                    entry = entry << 1;
                    entry = entry ^ 175u;
                }
                else
                {
                    entry = entry << 1;
                }
            }
            // Entries keep only their low 16 bits after the eight shifts.
            entry = entry & 65535u;
            table[index] = entry;
        }
    }
    internal void UpdateChecksum(byte[] data)
    {
        for (int index = 0; index < data.Length; index++)
        {
            byte value = data[index];
            uint tableIndex = crc;
            tableIndex = tableIndex >> 24;
            // Both crc >> 24 and a byte are at most 255, so their XOR always indexes inside the
            // 256-entry table.
            tableIndex = tableIndex ^ value;
            crc = crc << 8;
            crc = crc ^ table[(int)(tableIndex)];
        }
    }
}
