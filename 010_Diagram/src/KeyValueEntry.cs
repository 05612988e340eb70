//Encapsulates a key and value pair.
internal sealed class KeyValueEntry
{
    //Holds the key.
    private string key = string.Empty;
    //Holds the value.
    private string value = string.Empty;

    //Initializes a new instance.
    public KeyValueEntry(string key, string value)
    {
        // The key and value are set through the setters. The empty-string field defaults apply
        // only until these calls run.
        SetKey(key);
        SetValue(value);
    }

    //Retrieves the key.
    //
    //  The key.
    public string Key()
    {
        return key;
    }

    //Sets the key.
    //
    //  The key.
    public void SetKey(string key)
    {
        this.key = key;
    }

    //Retrieves the value.
    //
    //  The value.
    public string Value()
    {
        return value;
    }

    //Sets the value.
    //
    //  The value.
    public void SetValue(string value)
    {
        this.value = value;
    }
}
