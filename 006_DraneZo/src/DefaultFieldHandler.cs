/// <summary>
/// A field handler that registers itself once and validates a single field name. Only the first
/// construction registers, because the static flag is set afterwards and stops later instances.
/// </summary>
internal sealed class DefaultFieldHandler : TreeNodeBase
{
    private static bool isRegistered;

    public DefaultFieldHandler(Node10 node)
        : base(node)
    {
        if (!isRegistered)
        {
            GetRegistry().Register(this, GetTagName(), GetTagName(), GetNamespaceUri());
            isRegistered = true;
        }
    }

    public override void ReadIdentity(ParseContext context)
    {
    }

    internal override void ValidateFieldValue(IViewportInfo viewport, string name, string value)
    {
        // Other names pass unchecked, and only the one decoded name is tested with MatchesAnyKind.
        if (StringDecoder2.GetString(1580666737).Equals(name) && !MatchesAnyKind(name, value))
        {
            ReportInvalidValue(viewport, name, value);
        }
    }

    public override string GetElementName()
    {
        return StringDecoder2.GetString(1580655855);
    }

    public override int GetOrder()
    {
        return 49;
    }
}
