/// <summary>
/// Numeric buffer that exposes long and int arrays and a state object, and stores or takes a
/// decimal or long value, optionally with a flag.
/// </summary>
internal interface IValueBuffer
{
    long[] LongValues();

    long[] LongBuffer();

    int[] IntValues();

    object ValueBuffer();

    object StateBuffer();

    void SetDecimal(decimal value);

    void SetLong(long value);

    void SetLong(long value, bool flag);

    void SetDecimal(decimal value, bool flag);

    decimal TakeDecimal();

    long TakeLong();
}
