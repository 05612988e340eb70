/*
 * Turns a raw value into resolvedValue for a report element. The constructor marks the resolver
 * active and locked and sets key from StringDecoder2.
 */
using System;


internal sealed class PathResolver3 : ModelBase
{
    public PathResolver3(string value, ReportElement element)
    {
        rawValue = value;
        target = element;
        isActive = true;
        key = StringDecoder2.GetString(1580671978);
        isLocked = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {

    }
    public override void Evaluate()
    {
        // key is the fallback. One specific raw value is first replaced by an attribute from the
        // element's context, and numeric text becomes its parsed length.
        resolvedValue = key;
        if (rawValue.Equals(StringDecoder2.GetString(1580722336)))
        {
            rawValue = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580724296));
        }
        if (MarkupLoader.IsNumeric(rawValue))
        {
            resolvedValue = UnitParser.ParseLength(StringDecoder2.GetString(1580724296), rawValue).ToString();
        }
    }
}
