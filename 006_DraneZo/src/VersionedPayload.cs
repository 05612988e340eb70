/// <summary>
/// Reads a version and a payload from an Asn1Node, choosing the payload by ebge(): 1 wraps the node
/// in hhc, 0 and 2 give a one-byte Null node, and any other value leaves the payload null.
/// </summary>
internal sealed class VersionedPayload
{
    private readonly int version;
    private readonly Asn1Node payload;

    public VersionedPayload(Asn1Node node)
    {
        this.version = node.ebgu();
        switch (node.ebge())
        {
            case 1:
                this.payload = new hhc(node);
                break;
            case 0:
            case 2:
                this.payload = new Asn1Node(Asn1Tag.Null, new byte[1]);
                break;
        }
    }

    public int GetVersion()
    {
        return this.version;
    }

    public Asn1Node GetPayload()
    {
        return this.payload;
    }
}
