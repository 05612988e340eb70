using System;
using System.IO;

/// <summary>
/// Table of consecutive value ranges, each bound to its index.
/// </summary>
[System.Serializable]
internal sealed class ValueRangeTable : ProtocolMessage
{
    IntRange[] dictionary;

    private ValueRangeTable(IntRange[] dict)
        : base(StringDecoder2.GetString(1580221001), true)
    {
        dictionary = dict;
    }

    /// <summary>
    /// Initialize range table.
    /// </summary>
    /// <param name="filterReader">Where data stored, in which format.</param>
    /// <param name="count">Amount of ranges.</param>
    public ValueRangeTable(TextSegment2 filterReader, int count)
        : base(StringDecoder2.GetString(1580221001), true)
    {
        InitializeRanges(filterReader, count);

    }
    private void InitializeRanges(TextSegment2 filterReader, int count)
    {

        // The first value read selects the width: 0 means bytes, 1 means 16-bit and 4 means 32-bit
        // keys. Any other value throws.
        dictionary = new IntRange[count];

        int number = filterReader.GetLength();

        switch (number)
        {
            case 0: // byte
                InitializeByteArray(filterReader, count);
                break;
            case 1:
                InitializeShortArray(filterReader, count);
                break;
            case 4:
                InitializeIntArray(filterReader, count);
                break;
            default:
                throw new CanvasException(StringDecoder2.GetString(1580221016) + number.ToString());
        }
    }

    private void InitializeByteArray(TextSegment2 filterReader, int count)
    {
        int currentKey = 0;

        for (int i = 0; i < dictionary.Length - 1; i++)
        {
            int key = filterReader.GetLength();
            // Each read value is a range length, so the ranges are contiguous. For example,
            // lengths 3 and 2 give [0..2] and [3..4], and the last range runs to the width
            // maximum.
            dictionary[i] = new IntRange(currentKey, currentKey + key - 1, i);
            currentKey += key;
        }
        dictionary[dictionary.Length - 1] = new IntRange(currentKey, 0xff, count - 1);
        filterReader.Close2();
    }

    private void InitializeShortArray(TextSegment2 filterReader, int count)
    {
        int currentKey = 0;
        BinaryReader reader = new BinaryReader(filterReader.GetStream());
        // This loop fills every entry but the last, which runs to the 16-bit maximum at index
        // Length - 1.
        for (int i = 0; i < dictionary.Length - 1; i++)
        {
            int key = reader.ReadInt16();
            dictionary[i] = new IntRange(currentKey, currentKey + key - 1, i);
            currentKey += key;
        }
        dictionary[dictionary.Length - 1] = new IntRange(currentKey, 0x7fff, count - 1);
        filterReader.Close2();
    }

    private void InitializeIntArray(TextSegment2 filterReader, int count)
    {
        int currentKey = 0;
        BinaryReader reader = new BinaryReader(filterReader.GetStream());
        for (int i = 0; i < dictionary.Length - 1; i++)
        {
            int key = reader.ReadInt32();
            dictionary[i] = new IntRange(currentKey, currentKey + key - 1, i);
            currentKey += key;
        }

        dictionary[dictionary.Length - 1] = new IntRange(currentKey, 0x7fffffff, count - 1);
        filterReader.Close2();
    }

    /// <summary>
    /// Finds the range which contains the specified value.
    /// </summary>
    /// <param name="value">Value to look up.</param>
    /// <returns>Result array, where first elements contain the key [0] and second the value [1].</returns>
    public object[] FindRange(int value)
    {
        object[] result = null;
        int key = -1;
        // Returns the first range containing value as {offset within range, step}, or null when
        // none matches.
        for (int i = 0; i < dictionary.Length; i++)
        {
            if ((key = dictionary[i].OffsetOf(value)) > -1)
            {
                result = new object[] { key, dictionary[i].GetStep() };
                break;
            }
        }
        if (result == null)
            Console.WriteLine();
        return result;
    }

    /// <summary>
    /// Compares with another range table.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (this == obj)
        {
            return true;
        }

        if (obj.GetType() != this.GetType())
        {
            return false;
        }

        var other = obj as ValueRangeTable;
        // Array.Equals compares references, so tables are equal only when they share the same
        // array.
        if (other.dictionary.Equals(this.dictionary))
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// Return a hash code value for this object.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
        int hashcode = dictionary.GetHashCode();

        return hashcode;
    }

    /// <summary>
    /// Clone.
    /// </summary>
    /// <returns></returns>
    public override object Clone()
    {
        // The new table shares the range array; CloneMessage makes independent copies of the
        // ranges.
        var myclone = new ValueRangeTable(dictionary);

        return myclone;

    }

    /// <summary>
    /// Make a deep copy of the object.
    /// </summary>
    /// <returns></returns>
    public override ProtocolMessage CloneMessage()
    {
        var cloneBinding = new IntRange[dictionary.Length];
        for (int i = 0; i < dictionary.Length; i++)
        {
            var item = dictionary[i];
            IntRange cloneItem = new IntRange(item.GetStart(), item.GetEnd(), item.GetStep());
            cloneBinding[i] = cloneItem;
        }

        var myclone = new ValueRangeTable(cloneBinding);

        return myclone;

    }

    public override string GetDescription()
    {
        return StringDecoder2.GetString(1580220943);
    }
}
