/// <summary>
/// Holds a mutable string key and value. Both start empty, and the constructor and setters store
/// whatever they are given, null included.
/// </summary>
internal sealed class NameValuePair
{
    private string key = string.Empty;
    private string value = string.Empty;
    public NameValuePair(string key, string value)
    {
        SetKey(key);
        SetValue(value);
    }

    public string GetKey()
    {
        return key;
    }

    public void SetKey(string newKey)
    {
        key = newKey;
    }

    public string GetValue()
    {
        return value;
    }

    public void SetValue(string newValue)
    {
        value = newValue;
    }
}
