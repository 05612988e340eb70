/// <summary>
/// Buffer reading and writing longs and decimals, with optional compact writes, and reading long
/// and int arrays plus values and objects.
/// </summary>
internal interface IValueBuffer
{
    long[] ReadLongs();

    long[] ReadLongBuffer();

    int[] ReadInts();

    object ReadValue();

    object ReadObject();

    void WriteDecimal(decimal value);

    void WriteLong(long value);

    void WriteLong(long value, bool compact);

    void WriteDecimal(decimal value, bool compact);

    decimal ReadDecimal();

    long ReadLong();
}
