/// <summary>
/// A configuration element whose settings are kept as named items. Each getter looks up its item by
/// a string-table key through FindItem and casts the stored value to string, bool or
/// ValueParser.PageAreaMode, and each setter writes through the same item. An item holding another
/// type makes the cast throw. Only the enabled flag is a plain field rather than an item. GetName
/// returns the section name from the string table, and GetSupportedNames returns the single name
/// supplied by KeyProvider2.
/// </summary>
internal sealed class UserPreferences : BaseElement2
{
    private bool enabled;

    internal override ConfigNode2 CreateInstance()
    {
        return new UserPreferences();
    }

    internal static string SectionName()
    {
        return StringTable5.Lookup(-844423533);
    }

    internal string GetPrimaryString()
    {
        return (string)FindItem(StringTable5.Lookup(-844423511)).GetValue();
    }

    internal ValueParser.PageAreaMode GetBuzItem()
    {
        return (ValueParser.PageAreaMode)FindItem(StringTable5.Lookup(-844729775)).GetValue();
    }

    internal ValueParser.PageAreaMode GetBuzOption()
    {
        return (ValueParser.PageAreaMode)FindItem(StringTable5.Lookup(-844722508)).GetValue();
    }

    internal void SetBuzOption(ValueParser.PageAreaMode value)
    {
        FindItem(StringTable5.Lookup(-844722508)).SetValue(value);
    }

    internal string GetSecondaryString()
    {
        return (string)FindItem(StringTable5.Lookup(-844423353)).GetValue();
    }

    internal void SetSecondaryString(string value)
    {
        FindItem(StringTable5.Lookup(-844423353)).SetValue(value);
    }

    internal bool GetFlag()
    {
        return (bool)FindItem(StringTable5.Lookup(-844423365)).GetValue();
    }

    internal void SetFlag(bool value)
    {
        FindItem(StringTable5.Lookup(-844423365)).SetValue(value);
    }

    internal bool GetEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal override string GetName()
    {
        return SectionName();
    }

    internal override string[] GetSupportedNames()
    {
        return new[] { KeyProvider2.GetKeyName() };
    }
}
