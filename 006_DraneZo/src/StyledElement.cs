/// <summary>
/// Renders one node whose output gains an extra nested block when the source element's context kind
/// equals a particular action key. That choice is made once in the constructor and stored in
/// matchesActionKey.
/// </summary>
internal sealed class StyledElement : Node3
{
    private bool matchesActionKey;

    public StyledElement(Element6 element, RenderContext4 context, Node3 parent, PageOverlay overlay) : base(context, parent, overlay)
    {
        if (Accessors.GetContextValue(element).Kind.Equals(Config2.ActionKeys.ActionKey026))
        {
            this.matchesActionKey = true;
        }

        this.SetName(StringDecoder2.GetString(1580249301));
    }

    public override void Render(StreamTableWriter writer)
    {
        // Children are emitted before this node's own entry. The entry closes only after the
        // parent identifier, owner binding, name and a fixed name-value pair are written.
        this.EmitChildren(writer);
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        // Only flagged nodes get the raw nested block inside their entry, written before the
        // node's own fields.
        if (this.matchesActionKey)
        {
            writer.WriteRaw(StringDecoder2.GetString(1580249324));
            writer.WriteBeginEntry();
            writer.WriteNameValue(StringDecoder2.GetString(1580249318), StringDecoder2.GetString(1580249229));
            writer.WriteNameValue(StringDecoder2.GetString(1580290858), StringDecoder2.GetString(1580249218));
            writer.WriteEndArray();
            writer.WriteRaw(StringDecoder2.GetString(1580709332));
        }

        this.Write(writer);
        writer.WriteNameValue(StringDecoder2.GetString(1580291016), this.GetParent().GetIdentifier());
        this.WriteOwnerBinding(writer);
        writer.WriteNameValue(StringDecoder2.GetString(1580290198), this.GetName());
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
        writer.WriteEndArray();
        writer.WriteEnd();
    }
}
