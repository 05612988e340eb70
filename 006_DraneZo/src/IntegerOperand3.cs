/// <summary>
/// Stores the integer given at construction and returns it unchanged; the base always receives 1
/// and 6.
/// </summary>
internal sealed class IntegerOperand3 : Pair6
{
    private int value;

    public IntegerOperand3(int numRows)
        : base(1, 6)
    {
        value = numRows;
    }

    public int GetValue()
    {
        return value;
    }
}
