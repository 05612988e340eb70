/*
 * Parses a byte array of packed numbers and operator bytes into a map from each operator key to
 * the list of numbers that came before it. ReadEntries calls ReadEntry until the shared cursor
 * reaches the end. ReadEntry adds numbers to the pending operands list, and when it meets an
 * operator byte it stores that list under the operator's key and starts a new list. ReadReal
 * decodes nibble-packed real numbers, and ReadByte is the only place the cursor moves.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class CffDictReader
{
    private readonly byte[] data;
    /// <summary>
    /// Cursor shared by all readers; each ReadByte moves it one step, and reading past the end
    /// throws from the array index.
    /// </summary>
    private int position;
    private readonly System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<double>> entries;
    /// <summary>
    /// The list is stored in entries as-is and then replaced, so no two keys share one list.
    /// </summary>
    private System.Collections.Generic.List<double> operands = new System.Collections.Generic.List<double>();

    internal CffDictReader(byte[] charString)
    {
        this.data = charString;
        this.entries = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<double>>();
    }

    /// <summary>
    /// Returns the same dictionary on every call, and numbers after the last operator are never
    /// stored.
    /// </summary>
    internal System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<double>> ReadEntries()
    {
        while (this.position < this.data.Length)
        {
            this.ReadEntry();
        }
        return this.entries;
    }

    private void ReadEntry()
    {
        byte[] array = new byte[5];
        array[0] = this.ReadByte();
        // Bytes 0 to 21 are operators; 12 is an escape, so 12 followed by 7 gives key 1207, and
        // Dictionary.Add throws if a key repeats.
        if (array[0] >= 0 && array[0] <= 21)
        {
            if (array[0] == 12)
            {
                this.entries.Add(1200 + this.ReadByte(), this.operands);
            }
            else
            {
                this.entries.Add(array[0], this.operands);
            }
            this.operands = new System.Collections.Generic.List<double>();
            return;
        }
        if (array[0] == 30)
        {
            this.operands.Add(this.ReadReal());
            return;
        }
        if (array[0] >= 32 && array[0] <= 246)
        {
            // One-byte form: 139 gives 0, 32 gives -107 and 246 gives 107.
            this.operands.Add(array[0] - 139);
            return;
        }
        array[1] = this.ReadByte();
        if (array[0] >= 247 && array[0] <= 250)
        {
            // For example, 247,0 gives 108 and 250,255 gives 3*256+255+108 = 1131.
            this.operands.Add((array[0] - 247) * 256 + array[1] + 108);
            return;
        }
        if (array[0] >= 251 && array[0] <= 254)
        {
            // Mirror of the branch above: 251,0 gives -108 and 254,255 gives -1131.
            this.operands.Add(-1 * (array[0] - 251) * 256 - array[1] - 108);
            return;
        }
        array[2] = this.ReadByte();
        if (array[0] == 28)
        {
            // The short cast keeps the sign, so 0xFF,0x38 gives -200.
            this.operands.Add((short)(array[1] << 8 | array[2]));
            return;
        }
        array[3] = this.ReadByte();
        array[4] = this.ReadByte();
        if (array[0] == 29)
        {
            this.operands.Add(array[1] << 24 | array[2] << 16 | array[3] << 8 | array[4]);
            return;
        }
        // Lead bytes 22 to 27, 31 and 255 reach this point only after four more bytes have been
        // read.
        throw new System.ArgumentException(StringDecoder2.GetString(1580365174));
    }

    private double ReadReal()
    {
        StringBuilder stringBuilder = new StringBuilder();
        bool flag = false;
        // Each byte holds two codes, high nibble first: 0 to 9 add a digit, 10 '.', 11 'E', 14
        // '-', 15 ends the number and 13 throws; for example, bytes 0x1A 0x5F give the codes 1,
        // 10, 5 and 15.
        while (!flag)
        {
            int value = this.ReadByte();
            int[] array = new int[2]
            {
                (value & 0xF0) >> 4,
                value & 0xF
            };
            for (int i = 0; i < 2; i++)
            {
                if (array[i] >= 0 && array[i] <= 9)
                {
                    stringBuilder.Append(ValueConverter5.FormatInteger(array[i]));
                    continue;
                }
                switch (array[i])
                {
                    case 10:
                        stringBuilder.Append('.');
                        break;
                    case 11:
                        stringBuilder.Append('E');
                        break;
                    case 12:
                        stringBuilder.Append(StringDecoder2.GetString(1580572204));
                        break;
                    case 13:
                        throw new System.ArgumentException(StringDecoder2.GetString(1580365105));
                    case 14:
                        stringBuilder.Append('-');
                        break;
                    case 15:
                        flag = true;
                        break;
                }
            }
        }
        return ValueConverter5.ParseDoubleOrZero(stringBuilder.ToString());
    }

    private byte ReadByte()
    {
        byte[] array = this.data;
        int num = this.position;
        this.position = num + 1;
        return array[num];
    }
}
