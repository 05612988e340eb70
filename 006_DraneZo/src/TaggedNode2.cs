/// <summary>
/// Binds a node, stores the provider in the inherited link field, and holds a byte tag exposed
/// through GetTag and SetTag.
/// </summary>
internal sealed class TaggedNode2 : NodeBinding2
{
    internal byte Tag;
    public TaggedNode2(AttributeType thisPoint, PclParameter provider, byte encoding) : base(thisPoint)
    {
        this.link = provider;
        this.Tag = encoding;
    }

    public byte GetTag()
    {
        var result = this.Tag;
        return result;
    }

    public void SetTag(byte value)
    {
        Tag = value;
    }
}
