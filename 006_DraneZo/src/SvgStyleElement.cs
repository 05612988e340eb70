/// <summary>
/// Reports node type 83 and a fixed decoded string, and after base registration passes itself to
/// dbvt.
/// </summary>
internal sealed class SvgStyleElement : BlockProperties
{
    public override string __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1580487071);
    }

    internal override void RegisterIdentity()
    {
        base.RegisterIdentity();
        __nae3b982c77d919d21e4f6715().fyyu().dbvt(this);
    }

    public override int GetNodeType()
    {
        return 83;
    }
}
