/*
 * Expands a short list of control values into a 256-byte table by linear interpolation. The table
 * is rebuilt from Values on every GetBytes call, so later changes to Values show up.
 */
using System;

internal sealed class InterpolatedLookupTable : IBytesProvider
{
    private int count;
    public byte[] Table;
    public int[] Values;
    public InterpolatedLookupTable(int[] values) { Values = values; count = values.Length; }
    public byte[] GetBytes() { BuildTable(); return Table; }
    private void BuildTable()
    {
        Table = new byte[256];
        for (int index = 0; index <= 255; index++)
        {
            // The product index*(count-1) is an integer before the float division. With three
            // values, index 128 gives 256/255 ≈ 1.004, so lower is 1, upper is 2 and fraction ≈
            // 0.004. With a single value, every position is 0.
            float position = index * (count - 1) / 255f;
            int floor = (int)Math.Floor(position);
            int lower = floor;
            // Upper is capped at the last index, so index 255 uses the last value at both ends.
            int next = (lower + 1 <= count - 1) ? (lower + 1) : count - 1;
            int upper = next;
            float fraction = position - lower;
            // The interpolated value is truncated toward zero before it is stored as a byte.
            Table[index] = (byte)(int)(Values[lower] + fraction * (Values[upper] - Values[lower]));
        }
    }
}
