using System;
using System.Xml;

internal sealed class XmlSettings2
{
    private string name;
    
    private bool isEnabled;
    
    internal string GetName()
    {
        return this.name;
    }
    
    internal void SetName(string value)
    {
        this.name = value;
    }
    
    internal bool GetIsEnabled()
    {
        return this.isEnabled;
    }
    
    internal void SetIsEnabled(bool value)
    {
        this.isEnabled = value;
    }
    
    internal static XmlSettings2 FromNode(XmlNode node)
    {
        XmlSettings2 result = new XmlSettings2();
        ReadAttributes(node, result);
        return result;
    }
    
    private static void ReadAttributes(XmlNode node, XmlSettings2 target)
    {
        // Attribute names are matched ignoring case. A flag value that does not parse as a boolean
        // leaves the setting unchanged.
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949517), StringComparison.OrdinalIgnoreCase))
            {
                target.SetName(attribute.Value);
                continue;
            }
            
            bool enabled;
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1581203880), StringComparison.OrdinalIgnoreCase) && bool.TryParse(attribute.Value, out enabled))
            {
                target.SetIsEnabled(enabled);
            }
        }
    }
}
