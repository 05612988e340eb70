/*
 * Configuration element holding an enabled flag plus label and alias properties, and exposing the
 * flag as localized text. Load reads the flag from the XML node before the base loader runs, and
 * Clone copies it onto the base clone. GetText and MatchesText map the flag to and from one of two
 * fixed table strings.
 */
using System.Globalization;
using System.Xml;

internal sealed class ConfigItem : ConfigElement, ILocalizedText
{
    private bool enabled;

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    public override object Clone()
    {
        // The base clone does not carry this class's field, so the flag is copied by hand here.
        ConfigItem item = (ConfigItem)base.Clone();
        item.enabled = enabled;
        return item;
    }

    internal override void Load(ConfigReader reader, XmlNode node)
    {
        enabled = reader.ReadBoolean(node);
        base.Load(reader, node);
    }

    internal override ConfigElement CreateInstance()
    {
        return new ConfigItem();
    }

    internal override string GetElementName()
    {
        return StringTable.GetString(516318268);
    }

    internal string GetLabel()
    {
        return (string)GetProperty(StringTable.GetString(516208195)).GetValue();
    }

    internal void SetLabel(string value)
    {
        GetProperty(StringTable.GetString(516208195)).SetValue(value);
    }

    internal string GetAlias()
    {
        return (string)GetProperty(StringTable.GetString(516724068)).GetValue();
    }

    internal void SetAlias(string value)
    {
        GetProperty(StringTable.GetString(516724068)).SetValue(value);
    }

    public string GetText(CultureInfo culture)
    {
        // Disabled yields one table string and enabled the other; the culture argument is not
        // used.
        if (!enabled)
        {
            return StringTable.GetString(515999964);
        }

        return StringTable.GetString(516018944);
    }

    public bool MatchesText(string text)
    {
        // Any text other than the two state strings is rejected outright; a null text throws here.
        if (!text.Equals(StringTable.GetString(516018944)) && !text.Equals(StringTable.GetString(515999964)))
        {
            return false;
        }

        // Example: with enabled true, passing the enabled-state string sets flag true, so the
        // result is true, while the disabled-state string gives false.
        bool flag = text.Equals(StringTable.GetString(516018944));
        return enabled.Equals(flag);
    }
}
