/*
 * Decodes a CFF DICT byte sequence into a map from operator code to its list of operands. Parse
 * reads tokens until the data runs out. Each operand token is appended to the pending operand
 * list, and each operator byte files that list under its code and starts a new one.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class CffDictParser
{
    private readonly byte[] data;

    private int position;

    /// <summary>
    /// Keyed by operator code; two-byte escape operators are stored as 1200 plus the second byte,
    /// so bytes 12 7 become key 1207.
    /// </summary>
    private readonly IDictionary<int, IList<double>> entries;

    private List<double> operands = new List<double>();

    internal CffDictParser(byte[] charstring)
    {
        data = charstring;
        entries = new Dictionary<int, IList<double>>();
    }

    internal IDictionary<int, IList<double>> Parse()
    {
        // Reading past the end in the middle of a token throws from the array index. Operands left
        // with no closing operator are not added to the map.
        while (position < data.Length)
        {
            ParseNext();
        }

        return entries;
    }

    private void ParseNext()
    {
        byte[] array = new byte[5];
        array[0] = ReadByte();
        if (array[0] >= 0 && array[0] <= 21)
        {
            if (array[0] == 12)
            {
                // Dictionary.Add throws if the same operator code appears twice.
                entries.Add(1200 + ReadByte(), operands);
            }
            else
            {
                entries.Add(array[0], operands);
            }

            operands = new List<double>();
            return;
        }

        if (array[0] == 30)
        {
            operands.Add(ReadReal());
            return;
        }

        if (array[0] >= 32 && array[0] <= 246)
        {
            // Single-byte integers: byte 139 encodes 0, 32 encodes -107 and 246 encodes 107.
            operands.Add(array[0] - 139);
            return;
        }

        array[1] = ReadByte();
        if (array[0] >= 247 && array[0] <= 250)
        {
            // Two-byte positive form: bytes 247 0 give 108, and bytes 250 255 give 3*256+255+108 =
            // 1131.
            operands.Add((array[0] - 247) * 256 + array[1] + 108);
            return;
        }

        if (array[0] >= 251 && array[0] <= 254)
        {
            operands.Add(-1 * (array[0] - 251) * 256 - array[1] - 108);
            return;
        }

        array[2] = ReadByte();
        if (array[0] == 28)
        {
            // Signed 16-bit big-endian value: bytes 28 255 255 give -1.
            operands.Add((short)(array[1] << 8 | array[2]));
            return;
        }

        array[3] = ReadByte();
        array[4] = ReadByte();
        if (array[0] == 29)
        {
            operands.Add(array[1] << 24 | array[2] << 16 | array[3] << 8 | array[4]);
            return;
        }

        // Lead bytes 22–27, 31 and 255 reach this point after four more bytes have already been
        // consumed.
        throw new ArgumentException(StringTable5.Lookup(-844902589));
    }

    /// <summary>
    /// Reads packed decimal nibbles, high nibble first, builds their text and then parses it. For
    /// example, bytes 0x1A 0x2F give 1, '.', 2 and the end marker, which yields "1.2". Both nibbles
    /// of a byte are handled even after the end marker.
    /// </summary>
    private double ReadReal()
    {
        bool done = false;
        StringBuilder stringBuilder = StringBuilderPool.Acquire();
        while (!done)
        {
            int item = ReadByte();
            int[] nibbles = new int[2];
            nibbles[0] = (item & 240) >> 4;
            nibbles[1] = item & 15;
            for (int num = 0; num < 2; num++)
            {
                if (nibbles[num] >= 0 && nibbles[num] <= 9)
                {
                    stringBuilder.Append(TextConvert.ToInvariantString(nibbles[num]));
                }
                else
                {
                    switch (nibbles[num])
                    {
                    case 10:
                        stringBuilder.Append('.');
                        break;
                    case 11:
                        stringBuilder.Append('E');
                        break;
                    case 12:
                        stringBuilder.Append(StringTable5.Lookup(-844877173));
                        break;
                    case 13:
                        throw new ArgumentException(StringTable5.Lookup(-844902654));
                    case 14:
                        stringBuilder.Append('-');
                        break;
                    case 15:
                        done = true;
                        break;
                    }
                }
            }
        }

        string s = stringBuilder.ToString();
        StringBuilderPool.Release(stringBuilder);
        return TextConvert.ParseDoubleOrZero(s);
    }

    private byte ReadByte()
    {
        return data[position++];
    }
}
