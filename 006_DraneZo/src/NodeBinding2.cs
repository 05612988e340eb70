/// <summary>
/// Pairs a host AttributeType, set by the constructor, with a PclParameter link that stays null
/// until SetLink. Both fields can also be reached directly by derived and same-assembly code.
/// </summary>
internal class NodeBinding2
{
    protected internal PclParameter link;

    protected internal AttributeType host;

    public NodeBinding2(AttributeType host)
    {
        this.host = host;
    }
    public PclParameter GetLink()
    {
        return this.link;
    }
    public void SetLink(PclParameter value)
    {
        this.link = value;
    }
    public AttributeType GetHost()
    {
        return this.host;
    }
    public void SetHost(AttributeType value)
    {
        this.host = value;
    }
}
