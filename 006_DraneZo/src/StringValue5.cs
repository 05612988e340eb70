/*
 * Configuration node whose value is the inner XML of its element, with cloning, a label attribute
 * lookup and string conversion.
 */
using System.Globalization;
using System.Xml;

internal sealed class StringValue5 : ConfigNode, IStringConverter
{
    private string _value;

    public override object Clone()
    {
        // base.Clone supplies the copy and the value is then set on it, so the copy holds the same
        // string.
        StringValue5 copy = (StringValue5)base.Clone();
        copy.SetValue(GetValue());
        return copy;
    }

    internal override void Load(XmlContext context, XmlNode node)
    {
        _value = context.GetInnerXml(node);
        base.Load(context, node);
    }

    public string GetLabel()
    {
        // The boxed attribute value is cast straight to string, so a non-string value throws
        // InvalidCastException.
        return (string)GetAttribute(StringDecoder2.GetString(1580448143)).GetBoxedValue();
    }

    public string GetValue()
    {
        return _value;
    }

    public void SetValue(string value)
    {
        _value = value;
    }

    internal override ConfigNode ParentNode()
    {
        return new StringValue5();
    }

    internal override string GetElementName()
    {
        return StringDecoder2.GetString(1580916829);
    }

    /// <summary>
    /// The culture is ignored and the stored value is returned.
    /// </summary>
    public string ToText(CultureInfo culture)
    {
        return _value;
    }

    /// <summary>
    /// Nothing is parsed: the result is true only for an exact match with the stored value, and
    /// false when no value is stored.
    /// </summary>
    public bool TryParse(string text)
    {
        if (_value == null)
        {
            return false;
        }
        return _value.Equals(text);
    }
}
