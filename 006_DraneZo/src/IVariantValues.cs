/// <summary>
/// Value holder that can be read as long arrays, an int array, an object, a decimal or a long. The
/// decimal and long setters each have an extra overload that takes a bool.
/// </summary>
internal interface IVariantValues
{
    long[] GetLongs();

    long[] GetLongValues();

    int[] GetInts();

    object GetValue();

    object GetBoxedValue();

    void SetDecimal(decimal value);

    void SetLong(long value);

    void SetLong(long value, bool flag);

    void SetDecimal(decimal value, bool flag);

    decimal GetDecimal();

    long GetLongValue();
}
