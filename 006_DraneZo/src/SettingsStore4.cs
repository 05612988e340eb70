/// <summary>
/// A node holding a limit and a timeout, stored as child items found by name.
/// </summary>
internal sealed class SettingsStore4 : ContainerNode2
{
    private bool enabled;

    internal override ConfigNode ParentNode()
    {
        return new SettingsStore4();
    }

    internal static string GetName13()
    {
        return StringDecoder2.GetString(1580922229);
    }

    /// <summary>
    /// The cast fails if the stored value is not an int.
    /// </summary>
    public int GetLimit()
    {
        return (int)FindItem(StringDecoder2.GetString(1580383375)).GetValue();
    }

    public void SetLimit(int value)
    {
        FindItem(StringDecoder2.GetString(1580383375)).SetValue(value);
    }

    public int GetTimeout()
    {
        return (int)FindItem(StringDecoder2.GetString(1580650873)).GetValue();
    }

    public void SetTimeout(int value)
    {
        FindItem(StringDecoder2.GetString(1580650873)).SetValue(value);
    }

    internal override string GetNodeName()
    {
        return GetName13();
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal override string[] GetChildNames()
    {
        return new string[] { CharacterTable.GetDefaultName() };
    }
}
