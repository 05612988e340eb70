/// <summary>
/// Holds seven independent values, two longs, a decimal, three strings and a flag, each behind a
/// plain getter and setter with no checks. Nothing links the values to one another; for example,
/// count is never compared to total. Until set, the numbers read as zero, the strings as null and
/// the flag as false.
/// </summary>
internal sealed class StyleValues
{
    private long count;

    private long total;

    private decimal amount;

    private string label;

    private string title;

    private string code;

    private bool enabled;

    public long GetCount()
    {
        return count;
    }

    public void SetCount(long value)
    {
        count = value;
    }

    public long GetTotal()
    {
        return total;
    }

    public void SetTotal(long value)
    {
        total = value;
    }

    public decimal GetAmount()
    {
        return amount;
    }

    public void SetAmount(decimal value)
    {
        amount = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public string GetCode()
    {
        return code;
    }

    public void SetCode(string value)
    {
        code = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
