/// <summary>
/// A settings container node whose getters look up child items by fixed keys and cast their values
/// to float, int, string or one of two font enum types. Unboxing throws InvalidCastException when
/// the stored value has a different type. Its scope name and its allowed child type names come from
/// fixed sources.
/// </summary>
internal sealed class SettingsRecord2 : ContainerNode2
{
    /// <summary>
    /// Returns a new, empty SettingsRecord2 rather than an existing node.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new SettingsRecord2();
    }

    internal static string GetSettingsKey()
    {
        return StringDecoder2.GetString(1580697201);
    }

    internal float GetFloatSetting()
    {
        return (float)FindItem(StringDecoder2.GetString(1580717151)).GetValue();
    }

    internal int GetPageCountSetting()
    {
        return (int)FindItem(StringDecoder2.GetString(1580697638)).GetValue();
    }

    internal int GetColumnSetting()
    {
        return (int)FindItem(StringDecoder2.GetString(1580918807)).GetValue();
    }

    internal string GetStringSetting()
    {
        return (string)FindItem(StringDecoder2.GetString(1580919018)).GetValue();
    }

    internal EnumNameParser.FontWeight GetKindSetting()
    {
        return (EnumNameParser.FontWeight)FindItem(StringDecoder2.GetString(1580412059)).GetValue();
    }

    internal EnumNameParser.FontStyle2 GetModeSetting()
    {
        return (EnumNameParser.FontStyle2)FindItem(StringDecoder2.GetString(1580918996)).GetValue();
    }

    internal override string GetScopeNameIfLowPriorityRunSibling()
    {
        return GetSettingsKey();
    }

    internal override string[] GetChildNames()
    {
        // Only these two child type names are listed.
        return new string[]{CharacterTable.GetTypeName(), LayerElement.GetTypeName()};
    }
}
