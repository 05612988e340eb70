/// <summary>
/// A Node3 with a fixed decoded name that renders as a single entry after its children.
/// </summary>
internal sealed class SpacerControl : Node3
{
    public SpacerControl(RenderContext4 ctx, Node3 parent, PageOverlay annot) : base(ctx, parent, annot)
    {
        SetName(StringDecoder2.GetString(1580249474));
    }

    /// <inheritdoc />
    public override void Render(StreamTableWriter ator)
    {
        // Children are written before this entry. GetParent must return a non-null parent for the
        // identifier write.
        EmitChildren(ator);
        ator.WriteNode(this);
        ator.WriteBeginEntry();
        Write(ator);
        ator.WriteNameValue(StringDecoder2.GetString(1580291016), GetParent().GetIdentifier());
        WriteOwnerBinding(ator);
        ator.WriteNameValue(StringDecoder2.GetString(1580290198), GetName());
        ator.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
        ator.WriteEndArray();
        ator.WriteEnd();
    }
}
