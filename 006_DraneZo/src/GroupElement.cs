/// <summary>
/// A node that renders its children first and then writes its own entry: base fields, the parent's
/// identifier, the owner binding, its name and a fixed value, then closes the array and the entry.
/// </summary>
internal sealed class GroupElement : Node3
{
    public GroupElement(RenderContext4 a, Node3 b, PageOverlay c)
        : base(a, b, c)
    {
        SetName("܄㱋㝭惯₱䙳両");
    }

    public override void Render(StreamTableWriter a)
    {
        EmitChildren(a);
        a.WriteNode(this);
        a.WriteBeginEntry();
        Write(a);
        a.WriteNameValue("܄㱋㝭惯₱䙳両", GetParent().GetIdentifier());
        WriteOwnerBinding(a);
        a.WriteNameValue("㑁㥓㵵ぞ㭂㥈㲼", GetName());
        a.WriteNameValue("㑁㥓㵵ぜ㭂㥈㰨", "䔆䒘㯗");
        a.WriteEndArray();
        a.WriteEnd();
    }
}
