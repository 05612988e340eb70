/// <summary>
/// Node that names itself in its constructor and renders its children before its own entry. That
/// entry holds the base fields, the parent's identifier and the owner binding. An escaped label
/// wrapped in fixed raw text follows only when the label is non-empty, and the entry ends with the
/// name and a fixed value before the array and entry close.
/// </summary>
internal sealed class MarkupNode2 : Node3
{
    public MarkupNode2(RenderContext4 context, Node3 parent, PageOverlay overlay)
        : base(context, parent, overlay)
    {
        SetName(StringDecoder2.GetString(1580245207));
    }

    public override void Render(StreamTableWriter writer)
    {
        EmitChildren(writer);
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        Write(writer);
        writer.WriteNameValue(StringDecoder2.GetString(1580291016), GetParent().GetIdentifier());
        WriteOwnerBinding(writer);
        if (!string.IsNullOrEmpty(GetLabel2()))
        {
            writer.WriteRaw(StringDecoder2.GetString(1580249281));
            writer.WriteRaw(StringDecoder2.GetString(1580704169));
            writer.WriteEscapedString(GetLabel2());
            writer.WriteRaw(StringDecoder2.GetString(1580704161));
        }
        writer.WriteNameValue(StringDecoder2.GetString(1580290198), GetName());
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
        writer.WriteEndArray();
        writer.WriteEnd();
    }
}
