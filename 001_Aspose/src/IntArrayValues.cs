/// <summary>
/// Holds a list of integers as one payload byte per value. The int-array constructor narrows each
/// value to a byte, and GetValues widens each payload byte back to an int.
/// </summary>
internal sealed class IntArrayValues : EncodedBlock
{
    public IntArrayValues(RecordType type, bool firstFlag, bool secondFlag, byte[] data) : base(type, firstFlag, secondFlag, data)
    {
    }

    public IntArrayValues(RecordType type, bool firstFlag, int[] values) : base(type, firstFlag, false, ToByteArray(values))
    {
    }
    
    private static int[] ToIntArray(byte[] data)
    {
        int[] values = new int[data.Length];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = data[i];
        }

        return values;
    }

    private static byte[] ToByteArray(int[] values)
    {
        byte[] data = new byte[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            // The unchecked narrowing keeps only the low eight bits, so 300 becomes 44 and -1
            // becomes 255. Only values from 0 to 255 survive a round trip through GetValues.
            data[i] = (byte)values[i];
        }

        return data;
    }

    public int[] GetValues()
    {
        return ToIntArray(GetPayload());
    }
}
