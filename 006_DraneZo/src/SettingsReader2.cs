/// <summary>
/// A settings container node whose three lookups each find a child item by a fixed key. Each one
/// casts the item's stored value to a visibility enum, a line-style enum or a float; unboxing a
/// value of another type throws. The node lists two child element names, and its node name is the
/// shared category name.
/// </summary>
internal sealed class SettingsReader2 : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        return new SettingsReader2();
    }

    internal static string GetCategoryName()
    {
        return StringDecoder2.GetString(1580917514);
    }

    internal EnumNameParser.ElementVisibility LookupCewValue()
    {
        return (EnumNameParser.ElementVisibility)FindItem(StringDecoder2.GetString(1581033310)).GetValue();
    }

    internal EnumNameParser.LineStyle LookupCfqValue()
    {
        return (EnumNameParser.LineStyle)FindItem(StringDecoder2.GetString(1580455509)).GetValue();
    }

    internal float LookupFloatValue()
    {
        return (float)FindItem(StringDecoder2.GetString(1580916940)).GetValue();
    }

    internal override string GetNodeName()
    {
        return GetCategoryName();
    }

    internal override string[] GetChildNames()
    {
        return new string[] { VersionSetting.DefaultName(), CharacterTable.GetElementName() };
    }
}
