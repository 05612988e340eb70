/// <summary>
/// Keeps three independent running totals.
/// </summary>
internal sealed class TallyCounter
{
    /// <summary>
    /// Each total changes only through its own Add and Clear methods, or through ResetAll, which
    /// zeroes all three.
    /// </summary>
    private int firstTotal;
    private int secondTotal;
    private int thirdTotal;

    public int GetFirstTotal()
    {
        return firstTotal;
    }

    public int GetSecondTotal()
    {
        return secondTotal;
    }

    public int GetThirdTotal()
    {
        return thirdTotal;
    }

    public void ResetAll()
    {
        thirdTotal = 0;
        secondTotal = 0;
        firstTotal = 0;
    }

    /// <summary>
    /// A negative value lowers the total. Sums use default unchecked int arithmetic, so they wrap
    /// past int.MaxValue unless checked arithmetic is enabled.
    /// </summary>
    public void AddFirst(int value)
    {
        firstTotal += value;
    }

    public void AddSecond(int value)
    {
        secondTotal += value;
    }

    public void AddThird(int value)
    {
        thirdTotal += value;
    }

    public void ClearFirst()
    {
        firstTotal = 0;
    }

    public void ClearSecond()
    {
        secondTotal = 0;
    }

    public void ClearThird()
    {
        thirdTotal = 0;
    }
}
