/*
 * Decodes a byte array in the CFF font DICT encoding into a Hashtable that maps each operator key
 * to the ArrayList of operands read before it. ParseDictionary calls ReadEntry until the shared
 * position reaches the end of data. ReadEntry either appends one decoded number to the pending
 * operand list or, on an operator byte, files that list under the operator key and starts a new
 * one. ReadReal and ReadNextByte advance the same position field.
 */
using System;
using System.Collections;
using System.Text;

internal sealed class DictionaryParser {
    private readonly byte[] data;
    private int position;
    private readonly Hashtable entries;
    /// <summary>
    /// Operands collected since the last operator; the list itself becomes the table value, so
    /// operands after the final operator are never stored.
    /// </summary>
    private ArrayList operands = new ArrayList();

    internal DictionaryParser(byte[] data) {
        this.data = data;
        entries = new Hashtable();
    }

    internal Hashtable ParseDictionary() {
        while (position < data.Length) {
            ReadEntry();
        }
        return entries;
    }

    private void ReadEntry() {
        byte[] array = new byte[5];
        array[0] = ReadNextByte();
        if (array[0] >= 0 && array[0] <= 21) {
            // Escape byte 12 joins the next byte into key 1200 + n, so 12 followed by 7 gives
            // 1207; Hashtable.Add throws if the same key occurs twice.
            if (array[0] == 12) {
                entries.Add(1200 + ReadNextByte(), operands);
            } else {
                entries.Add((int)array[0], operands);
            }
            operands = new ArrayList();
            return;
        }
        if (array[0] == 30) {
            operands.Add(ReadReal());
            return;
        }
        if (array[0] >= 32 && array[0] <= 246) {
            // One-byte integers are offset by 139: 139 gives 0, 32 gives -107 and 246 gives 107.
            operands.Add(array[0] - 139);
            return;
        }
        array[1] = ReadNextByte();
        if (array[0] >= 247 && array[0] <= 250) {
            // Two-byte positive range: 247,0 gives 108 and 250,255 gives 3*256 + 255 + 108 = 1131.
            operands.Add((array[0] - 247) * 256 + (int)array[1] + 108);
            return;
        }
        if (array[0] >= 251 && array[0] <= 254) {
            // Mirror of the positive case: 251,0 gives -108 and 254,255 gives -1131.
            operands.Add(-1 * (array[0] - 251) * 256 - (int)array[1] - 108);
            return;
        }
        array[2] = ReadNextByte();
        if (array[0] == 28) {
            // Big-endian 16-bit value, boxed as a short rather than an int; 0xFF,0xFF gives -1.
            operands.Add((short)(array[1] << 8 | array[2]));
            return;
        }
        array[3] = ReadNextByte();
        array[4] = ReadNextByte();
        if (array[0] == 29) {
            // Big-endian 32-bit value read from the four bytes after the prefix.
            operands.Add(array[1] << 24 | array[2] << 16 | array[3] << 8 | array[4]);
            return;
        }
        // Lead bytes 22-27, 31 and 255 reach here only after four more bytes have been consumed.
        throw new ArgumentException(StringTable.GetString2(-231347725));
    }

    /// <summary>
    /// Each byte holds two nibbles, high first: 0-9 are digits, 10 is '.', 11 is 'E', 14 is '-', 13
    /// throws and 15 ends the number once both nibbles of that byte are handled. Bytes 0xE2 0xA2
    /// 0x5F build "-2.25".
    /// </summary>
    private double ReadReal() {
        bool flag = false;
        StringBuilder stringBuilder = new StringBuilder();
        while (!flag) {
            int num = (int)ReadNextByte();
            int[] array = new int[]
            {
                    (num & 240) >> 4,
                    num & 15
            };
            for (int i = 0; i < 2; i++) {
                if (array[i] >= 0 && array[i] <= 9) {
                    stringBuilder.Append(ValueFormatter.FormatIntInvariant(array[i]));
                } else {
                    switch (array[i]) {
                        case 10:
                            stringBuilder.Append('.');
                            break;
                        case 11:
                            stringBuilder.Append('E');
                            break;
                        case 12:
                            stringBuilder.Append(StringTable.GetString2(-231347828));
                            break;
                        case 13:
                            throw new ArgumentException(StringTable.GetString2(-231347835));
                        case 14:
                            stringBuilder.Append('-');
                            break;
                        case 15:
                            flag = true;
                            break;
                    }
                }
            }
        }
        return ValueFormatter.ParseDoubleOrZero(stringBuilder.ToString());
    }

    /// <summary>
    /// Returns data[position] and then advances position; reading past the end of data throws
    /// IndexOutOfRangeException.
    /// </summary>
    private byte ReadNextByte() {
        byte[] array = data;
        int num;
        position = (num = position) + 1;
        return array[num];
    }
}
