using System;
using System.Xml;

/// <summary>
/// Holds four text values, each taken from the inner text of a matching XML child element; any
/// value whose element is absent stays null.
/// </summary>
internal sealed class XmlSettings
{
    private string firstValue;
    private string secondValue;
    private string thirdValue;
    private string fourthValue;
    internal string GetFirstValue()
    {
        return firstValue;
    }
    internal void SetFirstValue(string value)
    {
        firstValue = value;
    }
    internal string GetSecondValue()
    {
        return secondValue;
    }
    internal void SetSecondValue(string value)
    {
        secondValue = value;
    }
    internal string GetThirdValue()
    {
        return thirdValue;
    }
    internal void SetThirdValue(string value)
    {
        thirdValue = value;
    }
    internal string GetFourthValue()
    {
        return fourthValue;
    }
    internal void SetFourthValue(string value)
    {
        fourthValue = value;
    }
    internal static XmlSettings FromXml(XmlNode node)
    {
        XmlSettings result = new XmlSettings();
        ReadValues(node, result);
        return result;
    }
    private static void ReadValues(XmlNode node, XmlSettings settings)
    {
        // Element names match case-insensitively; if a name repeats, the last occurrence wins,
        // since each match overwrites the earlier value.
        foreach (XmlNode child in node.ChildNodes)
        {
            // Children with other names are ignored, so unknown elements never cause an error.
            if (child.LocalName.Equals(StringDecoder2.GetString(1580951950), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetFirstValue(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580951960), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetSecondValue(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580951975), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetThirdValue(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580232159), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetFourthValue(child.InnerText);
            }
        }
    }
}
