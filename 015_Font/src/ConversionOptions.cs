/// <summary>
/// Plain holder for seven values, each behind a get/set pair: offset and length as long, weight as
/// decimal, three strings and an enabled flag. Setters store the value as given, with no checks and
/// no rules across fields. Any value never set keeps its default of 0, null or false.
/// </summary>
internal sealed class ConversionOptions
{
    private long offset;

    private long length;

    private decimal weight;

    private string name;

    private string familyName;

    private string description;

    private bool isEnabled;

    public long GetOffset()
    {
        return offset;
    }

    public void SetOffset(long value)
    {
        offset = value;
    }

    public long GetLength()
    {
        return length;
    }

    public void SetLength(long value)
    {
        length = value;
    }

    public decimal GetWeight()
    {
        return weight;
    }

    public void SetWeight(decimal value)
    {
        weight = value;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public string GetFamilyName()
    {
        return familyName;
    }

    public void SetFamilyName(string value)
    {
        familyName = value;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }
}
