/// <summary>
/// Resolve sets the resolved value to the key by default. When the value equals one special string,
/// the value is replaced by an attribute read from the target's context, and the resolved value
/// stays as the key. Otherwise the value is accepted only if, wrapped in the same delimiter on both
/// sides, it appears within allowedValues.
/// </summary>
internal sealed class PathResolver4 : ModelBase
{
    private string allowedValues = StringDecoder2.GetString(1580608710);

    public PathResolver4(string value, ReportElement target)
    {
        this.value = value;
        this.target = target;
        isActive = true;
        key = StringDecoder2.GetString(1580699529);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Resolve()
    {
        resolvedValue = key;
        if (value.Equals(StringDecoder2.GetString(1580722336)))
        {
            value = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580657927));
            return;
        }
        if (UtilityHelpers.Contains(allowedValues, StringDecoder2.GetString(1580709144) + value + StringDecoder2.GetString(1580709144), true))
        {
            resolvedValue = value;
        }
    }
}
