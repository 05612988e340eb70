/*
 * Reads a run of small values packed several to a 16-bit word and returns them by absolute index
 * over a closed range. ReadPayload must run before GetValue can return anything but zero. It reads
 * the minimum index, then the maximum, then a width exponent, then as many words as it needs to
 * fill the list. Values are stored in index order, starting at the minimum index.
 */
using System;
using System.Collections.Generic;

internal sealed class BitPackedSequence : lxd
{
    private int bitsPerValue;
    private int minIndex;
    private int maxIndex;
    private readonly List<sbyte> values = new List<sbyte>();

    internal BitPackedSequence(long offset) : base(offset)
    {
    }

    public int GetMinIndex()
    {
        return minIndex;
    }

    private void SetMinIndex(int value)
    {
        minIndex = value;
    }

    public int GetMaxIndex()
    {
        return maxIndex;
    }

    private void SetMaxIndex(int value)
    {
        maxIndex = value;
    }

    /// <summary>
    /// An index outside the range reads as zero, and so does any index before a payload is read.
    /// Otherwise the minimum index maps to list position 0, so with range 5..9, index 7 reads
    /// position 2.
    /// </summary>
    public sbyte GetValue(int index)
    {
        if (index < GetMinIndex() || index > GetMaxIndex())
        {
            return 0;
        }
        if (values.Count == 0)
        {
            return 0;
        }
        return values[index - GetMinIndex()];
    }

    public override void ReadPayload(ParseReader reader)
    {
        reader.dlfg(this.dart);
        SetMinIndex(reader.dlev());
        SetMaxIndex(reader.dlev());
        if (GetMaxIndex() < GetMinIndex())
        {
            throw new InvalidOperationException(string.Format(StringTable.bjbg(391482561), GetMinIndex(), GetMaxIndex()));
        }
        int bits = reader.dlev();
        // The field is an exponent: 1, 2 or 3 gives 2, 4 or 8 bits per value, which is 8, 4 or 2
        // values per word. Any other value throws.
        if (bits < 1 || bits > 3)
        {
            throw new InvalidOperationException(string.Format(StringTable.bjbg(391484190), bits));
        }
        bitsPerValue = bits;
        int bitWidth = (int)Math.Pow(2.0, bits);
        int count = GetMaxIndex() - GetMinIndex() + 1;
        int valuesPerWord = 16 / bitWidth;
        int tailIndex;
        while (values.Count < count)
        {
            ushort word = reader.dlev();
            int wordIndex;
            // A word is fully unpacked only while more than one word's worth is still needed;
            // otherwise only the remaining values are taken from it. With count 10 at 4 bits (4
            // per word), words one and two give 8 values, and word three gives 2 from shifts 0 and
            // 4.
            if (count > values.Count + valuesPerWord)
            {
                for (wordIndex = 0; wordIndex < valuesPerWord; wordIndex++)
                {
                    int shift = wordIndex * bitWidth;
                    values.Add(mfy.dcuk(word, shift, bitWidth));
                }
            }
            else
            {
                int remaining = count - values.Count;
                tailIndex = 0;
                for (; tailIndex < remaining; tailIndex++)
                {
                    int tailShift = tailIndex * bitWidth;
                    values.Add(mfy.dcuk(word, tailShift, bitWidth));
                }
            }
        }
    }
}
