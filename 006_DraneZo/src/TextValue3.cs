/*
 * Config node holding a text value loaded from XML, plus two named items reached through FindItem.
 * Load stores the text from the context before the base class loads the rest, and Clone copies the
 * text onto the base clone. TryParse parses both the stored text and its argument as dates with
 * the invariant culture. It returns true only when they give the same DateTime, and returns false
 * instead of throwing when either parse fails or either string is null.
 */
using System;
using System.Xml;
using System.Globalization;

internal sealed class TextValue3 : ConfigNode, IStringConverter
{
    private string text;

    public string GetText()
    {
        return this.text;
    }

    public void SetText(string value)
    {
        this.text = value;
    }

    public override object Clone()
    {
        TextValue3 copy = (TextValue3)base.Clone();
        copy.text = this.text;
        return copy;
    }

    internal override void Load(XmlContext context, XmlNode node)
    {
        this.text = context.GetValue(node);
        base.Load(context, node);
    }

    internal override ConfigNode ParentNode()
    {
        return new TextValue3();
    }

    internal override string GetElementName()
    {
        return StringDecoder2.GetString(1580460384);
    }

    internal string GetStoredValue()
    {
        // The cast to string throws if the stored value is of another type.
        return (string)this.FindItem(StringDecoder2.GetString(1580374556)).GetValue();
    }

    internal void SetStoredValue(string value)
    {
        this.FindItem(StringDecoder2.GetString(1580374556)).SetValue(value);
    }

    internal string GetOwnerValue()
    {
        return (string)this.FindItem(StringDecoder2.GetString(1580917849)).GetValue();
    }

    internal void SetOwnerValue(string value)
    {
        this.FindItem(StringDecoder2.GetString(1580917849)).SetValue(value);
    }

    public string ToText(CultureInfo culture)
    {
        return this.text;
    }

    public bool TryParse(String s)
    {
        try
        {
            DateTime dt = DateTime.Parse(this.text, System.Globalization.CultureInfo.InvariantCulture);
            return dt.Equals(DateTime.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
        }
        catch (Exception)
        {
            return false;
        }
    }
}
