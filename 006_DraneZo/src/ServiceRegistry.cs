/// <summary>
/// Configuration node type that reports its own type name and a fixed list of child names.
/// </summary>
internal sealed class ServiceRegistry : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        // Returns a fresh instance on every call.
        return new ServiceRegistry();
    }

    internal override string GetTypeName()
    {
        return StringDecoder2.GetString(1580917873);
    }

    /// <summary>
    /// Ten names in a fixed order; the last is the same string this node returns as its own type
    /// name.
    /// </summary>
    internal override string[] GetChildNames()
    {
        return new string[]
        {
            KeyedTask.GetKey(),
            SettingsEntry.GetTypeLabel(),
            OptionNames.GetDefaultName(),
            CharacterTable.GetName(),
            SettingsStore4.GetName13(),
            CloneableNode.GetTypeLabel(),
            NoDefaults.GetEmptyDisplayName(),
            DefaultTemplate.GetDefaultText(),
            StringDecoder2.GetString(1581164967),
            StringDecoder2.GetString(1580917873)
        };
    }
}
