/// <summary>
/// Holds a requested value for a ReportElement. In Resolve it sets an effective value taken from a
/// fixed set of four accepted values.
/// </summary>
internal sealed class ValueEntry : ModelBase
{
    public ValueEntry(string a, ReportElement b)
    {
        requestedValue = a;
        target = b;
        isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {
    }

    public override void Resolve()
    {
        // One special request is first replaced by an attribute read from the target's context.
        if (requestedValue.Equals(StringDecoder2.GetString(1580722336)))
        {
            requestedValue = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580671993));
        }
        // Accepted values pass through unchanged. Anything else, including an attribute value that
        // matched none of them, falls back to the fourth accepted value.
        if (requestedValue.Equals(StringDecoder2.GetString(1580694298)) || requestedValue.Equals(StringDecoder2.GetString(1580671876)) || requestedValue.Equals(StringDecoder2.GetString(1580694309)) || requestedValue.Equals(StringDecoder2.GetString(1580699529)))
        {
            effectiveValue = requestedValue;
        }
        else
        {
            effectiveValue = StringDecoder2.GetString(1580699529);
        }
    }
}
