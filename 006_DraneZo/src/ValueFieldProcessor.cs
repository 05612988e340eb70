/*
 * Evaluate starts from a fixed default. When the raw value equals a fixed marker, it first
 * replaces that value with an attribute read from the target element's context. A numeric raw
 * value is then parsed as a length and turned back into a string.
 */
using System;

internal sealed class ValueFieldProcessor : NoOpVisitor
{
    public ValueFieldProcessor(string text, ReportElement element)
    {
        rawValue = text;
        target = element;
        key = StringDecoder2.GetString(1580722351);
        isActive = false;
        isEnabled = false;
    }

    public override void Evaluate()
    {
        resolvedValue = key;
        if (rawValue.Equals(StringDecoder2.GetString(1580722336)))
        {
            // This overwrites rawValue, so a later Evaluate call starts from the attribute value
            // instead of the marker.
            rawValue = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580671448));
        }

        if (MarkupLoader.IsNumeric(rawValue))
        {
            resolvedValue = Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580671448), rawValue));
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}
