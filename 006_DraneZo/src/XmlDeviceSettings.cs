/// <summary>
/// Builds device settings from an XML element: a matching child's inner text becomes the content,
/// and recognised attributes set the index, name, label, device option and the enabled, visible,
/// default and required flags. Child and attribute names are compared with table strings ignoring
/// case, and unrecognised ones are skipped. Children are read before attributes, and a value that
/// fails to parse leaves its setting untouched.
/// </summary>
internal sealed class XmlDeviceSettings : XmlSettingsBase {
    /// <summary>
    /// Zero until an index attribute holding a valid unsigned number is read.
    /// </summary>
    private uint index;
    internal uint GetIndex() {
        return index;
    }
    internal void SetIndex(uint value) {
        index = value;
    }
    /// <summary>
    /// Creates a fresh instance on each call and fills it from the children first, then from the
    /// attributes.
    /// </summary>
    internal static XmlDeviceSettings ParseXml(System.Xml.XmlNode node) {
        XmlDeviceSettings settings = new XmlDeviceSettings();
        ParseChildNodes(node, settings);
        ParseAttributes(node, settings);
        return settings;
    }
    /// <summary>
    /// Every child whose local name matches sets the content, so the last match wins.
    /// </summary>
    private static void ParseChildNodes(System.Xml.XmlNode node, XmlDeviceSettings settings) {
        foreach (System.Xml.XmlNode child in node.ChildNodes) {
            if (child.LocalName.Equals(StringTable5.Lookup(-845038691), System.StringComparison.OrdinalIgnoreCase)) {
                settings.SetContent(child.InnerText);
            }
        }
    }
    /// <summary>
    /// Compares the value, ignoring case, with seven table strings in turn and sets the first
    /// matching option; a value matching none leaves the option unchanged.
    /// </summary>
    private static void ParseDeviceOption(XmlDeviceSettings settings, System.Xml.XmlAttribute attribute) {
        if (attribute.Value.Equals(StringTable5.Lookup(-844715379), System.StringComparison.OrdinalIgnoreCase)) {
            settings.SetDeviceOption(DeviceOption.First);
            return;
        }
        if (attribute.Value.Equals(StringTable5.Lookup(-844457158), System.StringComparison.OrdinalIgnoreCase)) {
            settings.SetDeviceOption(DeviceOption.Second);
            return;
        }
        if (attribute.Value.Equals(StringTable5.Lookup(-844782267), System.StringComparison.OrdinalIgnoreCase)) {
            settings.SetDeviceOption(DeviceOption.Third);
            return;
        }
        if (attribute.Value.Equals(StringTable5.Lookup(-844457024), System.StringComparison.OrdinalIgnoreCase)) {
            settings.SetDeviceOption(DeviceOption.Fourth);
            return;
        }
        if (attribute.Value.Equals(StringTable5.Lookup(-844457008), System.StringComparison.OrdinalIgnoreCase)) {
            settings.SetDeviceOption(DeviceOption.Fifth);
            return;
        }
        if (attribute.Value.Equals(StringTable5.Lookup(-844456990), System.StringComparison.OrdinalIgnoreCase)) {
            settings.SetDeviceOption(DeviceOption.Sixth);
            return;
        }
        if (attribute.Value.Equals(StringTable5.Lookup(-844785021), System.StringComparison.OrdinalIgnoreCase)) {
            settings.SetDeviceOption(DeviceOption.Seventh);
        }
    }
    /// <summary>
    /// Each attribute maps by local name to at most one setting.
    /// </summary>
    private static void ParseAttributes(System.Xml.XmlNode node, XmlDeviceSettings settings) {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-845035548), System.StringComparison.OrdinalIgnoreCase)) {
                uint value;
                // '42' sets 42, while '-1' or 'abc' fail to parse and leave the index as it was.
                if (uint.TryParse(attribute.Value, out value)) {
                    settings.SetIndex(value);
                }
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-844877483), System.StringComparison.OrdinalIgnoreCase)) {
                settings.SetName(attribute.Value);
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-844877542), System.StringComparison.OrdinalIgnoreCase)) {
                settings.SetLabel(attribute.Value);
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-844456970), System.StringComparison.OrdinalIgnoreCase)) {
                ParseDeviceOption(settings, attribute);
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-844715348), System.StringComparison.OrdinalIgnoreCase)) {
                bool enabled;
                // bool.TryParse accepts only true or false, in any case and with surrounding
                // spaces; '1' or 'yes' leave the flag unchanged.
                if (bool.TryParse(attribute.Value, out enabled)) {
                    settings.SetEnabled(enabled);
                }
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-844878981), System.StringComparison.OrdinalIgnoreCase)) {
                bool visible;
                if (bool.TryParse(attribute.Value, out visible)) {
                    settings.SetVisible(visible);
                }
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-845046794), System.StringComparison.OrdinalIgnoreCase)) {
                bool isDefault;
                if (bool.TryParse(attribute.Value, out isDefault)) {
                    settings.SetDefault(isDefault);
                }
            } else {
                // The last branch sets the required flag only when the name matches and the value
                // parses.
                bool required;
                if (attribute.LocalName.Equals(StringTable5.Lookup(-844456968), System.StringComparison.OrdinalIgnoreCase) && bool.TryParse(attribute.Value, out required)) {
                    settings.SetRequired(required);
                }
            }
        }
    }
}
