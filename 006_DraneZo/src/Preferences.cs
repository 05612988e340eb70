/// <summary>
/// Settings node with typed accessors.
/// </summary>
internal sealed class Preferences : ConfigNode
{
    public bool ReadFlagOne()
    {
        // Each reader looks up its item by a decoded key and unboxes the stored value, so the read
        // throws if the item holds a value of another type or none.
        return (bool)FindItem(StringDecoder2.GetString(1580918913)).GetValue();
    }

    public bool ReadFlagTwo()
    {
        return (bool)FindItem(StringDecoder2.GetString(1580918956)).GetValue();
    }

    public bool ReadFlagThree()
    {
        return (bool)FindItem(StringDecoder2.GetString(1580655505)).GetValue();
    }

    public int ReadCount()
    {
        return (int)FindItem(StringDecoder2.GetString(1580918964)).GetValue();
    }

    public int ReadLimit()
    {
        return (int)FindItem(StringDecoder2.GetString(1580919647)).GetValue();
    }

    public int ReadOffset()
    {
        return (int)FindItem(StringDecoder2.GetString(1580919654)).GetValue();
    }

    internal override ConfigNode ParentNode()
    {
        // Each call returns a fresh, empty Preferences instance rather than a shared one.
        return new Preferences();
    }

    internal static string DefaultLabel()
    {
        return StringDecoder2.GetString(1580919563);
    }

    internal override string GetName()
    {
        // The instance name and the static default label come from the same decoded string, so
        // they always match.
        return DefaultLabel();
    }
}
