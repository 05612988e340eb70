/// <summary>
/// A configuration node whose label, container, default value, description and visibility live in
/// named child items. Each is found through FindItem and cast on read, so a missing item or a value
/// of another type fails in the getter. Only the enabled flag is held in a field of its own. The
/// node name is the static type label, and the node declares one child name taken from the
/// character table.
/// </summary>
internal sealed class SettingsEntry : ContainerNode2 {
    private bool enabled;
    internal override ConfigNode ParentNode() {
        // Returns a new, empty SettingsEntry rather than this instance or an existing parent.
        return new SettingsEntry();
    }
    internal static string GetTypeLabel() {
        return StringDecoder2.GetString(1580918710);
    }
    internal string GetLabel() {
        return (string)FindItem(StringDecoder2.GetString(1580918360)).GetValue();
    }
    internal EnumNameParser.PageRegion GetContainer() {
        return (EnumNameParser.PageRegion)FindItem(StringDecoder2.GetString(1580716898)).GetValue();
    }
    internal EnumNameParser.PageRegion GetDefaultValue() {
        return (EnumNameParser.PageRegion)FindItem(StringDecoder2.GetString(1580674625)).GetValue();
    }
    internal void SetDefaultValue(EnumNameParser.PageRegion value) {
        FindItem(StringDecoder2.GetString(1580674625)).SetValue(value);
    }
    internal string GetDescription() {
        return (string)FindItem(StringDecoder2.GetString(1580918378)).GetValue();
    }
    internal void SetDescription(string value) {
        FindItem(StringDecoder2.GetString(1580918378)).SetValue(value);
    }
    internal bool IsVisible() {
        return (bool)FindItem(StringDecoder2.GetString(1580918510)).GetValue();
    }
    internal void SetVisible(bool value) {
        FindItem(StringDecoder2.GetString(1580918510)).SetValue(value);
    }
    internal bool IsEnabled() {
        return enabled;
    }
    internal void SetEnabled(bool value) {
        enabled = value;
    }
    internal override string GetNodeName() {
        return GetTypeLabel();
    }
    internal override string[] GetChildNames() {
        return new string[] { CharacterTable.GetDefaultName() };
    }
}
