/*
 * Serializes an if-statement node. Its children are rendered first, then its own entry is written
 * with the parent's identifier, owner binding, name and a fixed value, and the array and entry are
 * closed.
 */
using Strings = StringDecoder2;

internal sealed class IfStatementSerializer : Node3 {
    public IfStatementSerializer(RenderContext4 context, Node3 parent, PageOverlay overlay) : base(context, parent, overlay) {
        // The fixed name set here is the one Render writes later.
        SetName(Strings.GetString(1580250487));
    }

    public override void Render(StreamTableWriter writer) {
        EmitChildren(writer);
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        Write(writer);
        writer.WriteNameValue(Strings.GetString(1580291016), GetParent().GetIdentifier());
        WriteOwnerBinding(writer);
        writer.WriteNameValue(Strings.GetString(1580290198), GetName());
        writer.WriteNameValue(Strings.GetString(1580290188), Strings.GetString(1580249491));
        writer.WriteEndArray();
        writer.WriteEnd();
    }
}
