/// <summary>
/// Holds the values from which a table state is created.
/// </summary>
sealed class ValueRangeRecord : FormatRecordBase
{
    /// <summary>
    /// These fields are set once by the constructor and only read back, by Count and by Item, which
    /// passes them on in the same order.
    /// </summary>
    private readonly bool flag;
    private readonly int count;
    private readonly uint period1;
    private readonly uint period2;
    private readonly int valueA;
    private readonly int valueB;
    private readonly uint period3;

    internal ValueRangeRecord(bool flag, int count, uint period1, uint period2, int a, int b, uint period3)
    {
        this.flag = flag;
        this.count = count;
        this.period1 = period1;
        this.period2 = period2;
        valueA = a;
        valueB = b;
        this.period3 = period3;
    }

    /// <summary>
    /// The item count
    /// </summary>
    public int Count
    {
        get { return count; }
    }

    /// <summary>
    /// Builds a new DualTableState on each call from the seven stored values in constructor order,
    /// so calls do not share one instance.
    /// </summary>
    public BlockCipherParams Item()
    {
        return new BlockCipherParams.DualTableState(flag, count, period1, period2, valueA, valueB, period3);
    }
}
