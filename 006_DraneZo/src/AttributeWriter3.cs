/// <summary>
/// Writes single entries through the inherited Write method, each under a key fetched from
/// StringTable5. The Encoded methods pass their string through this.alwx.Intern before writing it,
/// while the integer, attribute and text methods write the value exactly as given.
/// </summary>
internal sealed class AttributeWriter3 : ScopedLogger
{
    public void AddEncodedKey(string value)
    {
        Write(StringTable5.Lookup(-845035857), this.alwx.Intern(value));
    }

    public void AddEncodedProperty(string value)
    {
        Write(StringTable5.Lookup(-845035853), this.alwx.Intern(value));
    }

    public void AddIntegerValue(int value)
    {
        Write(StringTable5.Lookup(-845047949), value);
    }

    /// <summary>
    /// AddAttributeValue and both AddTextValue overloads use the same key, so they differ only in
    /// the type of value handed to Write.
    /// </summary>
    public void AddAttributeValue(AttributeValue value)
    {
        Write(StringTable5.Lookup(-845035848), value);
    }

    public void AddTextValue(string value)
    {
        Write(StringTable5.Lookup(-845035848), value);
    }

    public void AddTextValue(object[] values)
    {
        Write(StringTable5.Lookup(-845035848), values);
    }

    public void AddEncodedName(string value)
    {
        Write(StringTable5.Lookup(-844735328), this.alwx.Intern(value));
    }

    public void AddEncodedComment(string value)
    {
        Write(StringTable5.Lookup(-845035699), this.alwx.Intern(value));
    }
}
