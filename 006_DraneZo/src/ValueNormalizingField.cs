/*
 * Computes a result string from a stored value: the result defaults to the key set at construction
 * and switches to one fixed string only when the value equals it.
 */
using System;

internal sealed class ValueNormalizingField : ModelBase
{
    public ValueNormalizingField(string initialValue, ReportElement element)
    {
        value = initialValue;
        target = element;
        isActive = true;
        key = StringDecoder2.GetString(1580671978);
    }

    public override void Evaluate()
    {
        result = key;
        if (value.Equals(StringDecoder2.GetString(1580722336)))
        {
            // The looked-up attribute is stored back into value, so later Evaluate calls compare
            // that attribute rather than the original marker.
            value = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580726185));
        }
        if (value.Equals(StringDecoder2.GetString(1580671892)))
        {
            result = StringDecoder2.GetString(1580671892);
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}
