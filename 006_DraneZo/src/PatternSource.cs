/// <summary>
/// Model source that is active from creation and has a fixed key. Resolve maps one specific href to
/// a property read from the target's context. Every other href becomes resolvedHref unchanged,
/// whether or not the delimited href occurs in the patterns string.
/// </summary>
internal sealed class PatternSource : ModelBase
{
    private string patterns = StringDecoder2.GetString(1580633217);

    public PatternSource(string hrefValue, ReportElement resourceUri)
    {
        href = hrefValue;
        target = resourceUri;
        isActive = true;
        key = StringDecoder2.GetString(1580633270);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement destLocation)
    {
    }

    public override void Resolve()
    {
        if (href.Equals(StringDecoder2.GetString(1580722336)))
        {
            resolvedHref = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580633930));
            return;
        }

        if (UtilityHelpers.Contains(patterns, StringDecoder2.GetString(1580709144) + href + StringDecoder2.GetString(1580709144), true))
        {
            resolvedHref = href;
            return;
        }

        resolvedHref = href;
    }
}
