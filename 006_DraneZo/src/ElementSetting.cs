/*
 * Reads one XML node's attributes into a small settings record holding a label, a kind and a text.
 * FromXmlNode makes an empty record and fills it from each matching attribute. Attribute names are
 * compared against decoded strings, ignoring case.
 */
using System;
using System.Xml;

internal sealed class ElementSetting
{
    private string label;
    private SettingKind kind;
    private string text;

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal SettingKind GetKind()
    {
        return kind;
    }

    internal void SetKind(SettingKind value)
    {
        kind = value;
    }

    internal string GetText()
    {
        return text;
    }

    internal void SetText(string value)
    {
        text = value;
    }

    internal static ElementSetting FromXmlNode(XmlNode node)
    {
        var setting = new ElementSetting();
        ReadAttributes(node, setting);
        return setting;
    }

    /// <summary>
    /// Maps the attribute value, ignoring case, to Standard or Custom; any other value leaves the
    /// kind as it was, which is the enum default on a new record.
    /// </summary>
    private static void ApplyKind(ElementSetting setting, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580952558), StringComparison.OrdinalIgnoreCase))
        {
            setting.SetKind(SettingKind.Standard);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1580952141), StringComparison.OrdinalIgnoreCase))
        {
            setting.SetKind(SettingKind.Custom);
        }
    }

    /// <summary>
    /// Attributes with other names are ignored. If a name appears more than once, the last one read
    /// wins, since each match simply overwrites the field.
    /// </summary>
    private static void ReadAttributes(XmlNode node, ElementSetting setting)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
            {
                setting.SetLabel(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580725613), StringComparison.OrdinalIgnoreCase))
            {
                ApplyKind(setting, attribute);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952626), StringComparison.OrdinalIgnoreCase))
            {
                setting.SetText(attribute.Value);
            }
        }
    }
}
