/// <summary>
/// Keeps pairs as parallel arrays, starts and lengths, filled either from a reader (count, then a
/// 24-bit start and a 16-bit length per entry) or from a SortedIntMap. WriteTo writes the same
/// layout. Lookup binary-searches starts, so they must be ascending, and returns the paired length
/// or -1.
/// </summary>
internal sealed class SortedIntMap2
{
    private int[] starts;
    private int[] lengths;

    /// <summary>
    /// Leaves both arrays null, so ReadFrom must run before WriteTo or Lookup.
    /// </summary>
    internal SortedIntMap2()
    {
    }

    internal SortedIntMap2(LittleEndianReader reader)
    {
        int count = reader.ReadInt32Le();
        starts = new int[count];
        lengths = new int[count];
        for (int index = 0; index < count; ++index)
        {
            starts[index] = reader.ReadInt24();
            lengths[index] = reader.ReadUInt16Le();
        }
    }

    internal void ReadFrom(SortedIntMap map)
    {
        starts = new int[map.GetCount()];
        lengths = new int[map.GetCount()];
        for (int index = 0; index < starts.Length; ++index)
        {
            int start = map.GetKeyAt(index);
            int length = (int)map.GetValueAt(index);
            starts[index] = start;
            lengths[index] = length;
        }
    }

    internal void WriteTo(BigEndianWriter writer)
    {
        writer.WriteInt32(starts.Length);
        for (int index = 0; index < starts.Length; ++index)
        {
            writer.WriteInt24(starts[index]);
            // The cast to ushort keeps only the low 16 bits of a length above 65535.
            writer.WriteUInt16((ushort)lengths[index]);
        }
    }

    internal int Lookup(int start)
    {
        int low = 0, high = starts.Length - 1;
        while (low <= high)
        {
            int mid = low + (high - low) / 2;
            if (starts[mid] == start)
                return lengths[mid];
            if (starts[mid] < start)
                low = mid + 1;
            else
                high = mid - 1;
        }
        return -1;
    }
}
