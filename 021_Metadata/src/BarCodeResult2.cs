/// <summary>
/// Holds a read-only pair of strings: the constructor rejects a null value but accepts a null key,
/// and the private setters are called only from the constructor.
/// </summary>
internal sealed class BarCodeResult2
{
    private string key;
    private string value;

    public BarCodeResult2(string key, string value)
    {
        ArgumentGuard.ThrowIfNull(value, StringTable.GetTagName(-510271523));
        SetKey(key);
        SetValue(value);
    }

    public string Key()
    {
        return key;
    }

    private void SetKey(string newKey)
    {
        key = newKey;
    }

    public string Value()
    {
        return value;
    }

    private void SetValue(string newValue)
    {
        value = newValue;
    }
}
