/// <summary>
/// Value holder set from a long or decimal, each with an optional bool flag, and read back as long
/// or decimal, with four long[] getters, one int[] getter and four object getters.
/// </summary>
internal interface IValueSerializer
{
    long[] GetLongArray();

    long[] GetLongArray2();

    int[] GetIntArray();

    long[] GetLongArray3();

    object GetObject();

    object GetObject2();

    object GetObject3();

    long[] GetLongArray4();

    object GetObject4();

    void SetDecimal(decimal value);

    void SetLong(long value);

    void SetLong(long value, bool flag);

    void SetDecimal(decimal value, bool flag);

    decimal GetDecimal();

    long GetLong();
}
