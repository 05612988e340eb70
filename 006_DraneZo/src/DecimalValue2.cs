/*
 * Keeps an optional decimal amount read from an XML node, along with two string attributes, and
 * converts that amount to and from text. Load parses the amount through the context and then lets
 * the base class read the rest of the node. Clone copies the amount onto the base clone. ToText
 * formats the amount with the caller's culture, and TryParse checks whether a string holds the
 * same value.
 */
using System;
using System.Globalization;

/// @cond
internal sealed class DecimalValue2 : ConfigNode, IStringConverter
{
    private decimal? amount;

    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }

    public decimal? GetAmount()
    {
        return amount;
    }

    public void SetAmount(decimal? value)
    {
        amount = value;
    }

    public override object Clone()
    {
        // The amount is set explicitly on the clone returned by base.Clone, so the copy carries
        // the same value.
        DecimalValue2 result = (DecimalValue2) base.Clone();
        DecimalValue2 copy = result;
        decimal? value = amount;

        copy.amount = value;

        return result;
    }

    internal override void Load(XmlContext context, System.Xml.XmlNode root)
    {
        // The amount is parsed first, and base.Load then handles the rest of the node.
        amount = context.ParseDecimal(root);
        base.Load(context, root);
    }

    internal override ConfigNode ParentNode()
    {
        return new DecimalValue2();
    }

    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580449328);
    }

    internal string GetFirstLabel()
    {
        return (string) GetAttribute(StringDecoder2.GetString(1580374556)).GetTag();
    }

    internal void SetFirstLabel(string value)
    {
        GetAttribute(StringDecoder2.GetString(1580374556)).SetTag(value);
    }

    internal string GetSecondLabel()
    {
        return (string) GetAttribute(StringDecoder2.GetString(1580917849)).GetTag();
    }

    internal void SetSecondLabel(string value)
    {
        GetAttribute(StringDecoder2.GetString(1580917849)).SetTag(value);
    }

    public string ToText(CultureInfo _culture)
    {
        // With no amount, the result is null rather than an empty string.
        if (!amount.HasValue)
            return null;
        return amount.Value.ToString(_culture);
    }

    public bool TryParse(string value)
    {
        // Nothing is stored here. The result is true only when the text parses, in invariant
        // culture with any number style, to a value equal to the amount; for example, "1.5"
        // matches 1.50. Parse failures, including null text, end in the catch and give false.
        if (!amount.HasValue)
            return false;

        try
        {
            decimal i = decimal.Parse(value, NumberStyles.Any, CultureInfo.InvariantCulture);
            return i.Equals(amount.Value);
        }
        catch (Exception)
        {
            return false;
        }
    }
}
/// @endcond
