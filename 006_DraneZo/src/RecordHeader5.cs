/// <summary>
/// Tree node that reads a protocol version after its base identity and makes one static
/// registration call when the first instance is built.
/// </summary>
internal sealed class RecordHeader5 : TreeNodeBase
{
    private int protocolVersion;
    private static bool registered;

    public RecordHeader5(Node10 node)
        : base(node)
    {
        // The static flag lets the registration call run for the first instance only.
        if (false == registered)
        {
            ajws().__n12533775e827f670e83fb6a2(this, ajxd(), ajxd(), ajwm());
            registered = true;
        }
    }

    public override void ReadIdentity(ParseContext context)
    {
        base.ReadIdentity(context);
        // Read after the base identity, from the value context.alau(234) returns.
        protocolVersion = context.alau(234).__n89fb19598f301a1da5586b5c();
    }

    public int GetProtocolVersion()
    {
        return protocolVersion;
    }

    public override string __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1580655641);
    }

    public override int __nb0fc1762fcd06c7650533179()
    {
        return 45;
    }
}
