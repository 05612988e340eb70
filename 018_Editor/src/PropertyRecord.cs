/// <summary>
/// Groups two long values, a decimal, three strings and a bool, each behind its own getter and
/// setter pair with no validation. A new instance holds the type defaults: 0 for the numbers, null
/// for the strings and false for the flag. Setters overwrite their field directly, so nothing ties
/// the fields to one another and any combination of values can be stored.
/// </summary>
internal sealed class PropertyRecord
{
    private long primaryLong;

    private long secondaryLong;

    private decimal decimalValue;

    private string primaryText;

    private string secondaryText;

    private string tertiaryText;

    private bool flag;

    public PropertyRecord()
    {
    }

    public long GetPrimaryLong()
    {
        return primaryLong;
    }

    public void SetPrimaryLong(long value)
    {
        primaryLong = value;
    }

    public long GetSecondaryLong()
    {
        return secondaryLong;
    }

    public void SetSecondaryLong(long value)
    {
        secondaryLong = value;
    }

    public decimal GetDecimalValue()
    {
        return decimalValue;
    }

    public void SetDecimalValue(decimal value)
    {
        decimalValue = value;
    }

    public string GetPrimaryText()
    {
        return primaryText;
    }

    public void SetPrimaryText(string value)
    {
        primaryText = value;
    }

    public string GetSecondaryText()
    {
        return secondaryText;
    }

    public void SetSecondaryText(string value)
    {
        secondaryText = value;
    }

    public string GetTertiaryText()
    {
        return tertiaryText;
    }

    public void SetTertiaryText(string value)
    {
        tertiaryText = value;
    }

    public bool GetFlag()
    {
        return flag;
    }

    public void SetFlag(bool value)
    {
        flag = value;
    }
}
