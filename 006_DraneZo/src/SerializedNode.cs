/// <summary>
/// Writes a node that owns a child block writer, an export list and a counter for handing out
/// indices. WriteTo emits the header and the children before opening the node's own element. That
/// element's attributes then carry the children's reference, the current counter and a fixed
/// name/value pair. NextIndex and TakeNextIndex both return the counter and then increment it, and
/// InsertChild places a block at a given position in the child writer.
/// </summary>
internal sealed class SerializedNode : IBlock
{
    private IBlock children;
    private IBlock exportList;
    private int nextIndex;

    internal SerializedNode(DocumentContext5 context) : base(context, null, null)
    {
        children = new ChildBlockWriter(context, null, null);
        exportList = new ExportListNode(context, this);
    }

    public override void WriteTo(AttributeWriter writer)
    {
        WriteHeader(writer);
        children.WriteTo(writer);
        writer.BeginObject(this);
        writer.StartElement();
        writer.WriteName(StringTable5.Lookup(-845089204));
        GetAttributes().WriteTo(writer);
        writer.WriteAttribute(StringTable5.Lookup(-845081215), children.GetReference());
        writer.WriteAttribute(StringTable5.Lookup(-845081185), nextIndex);
        writer.WriteAttribute(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845085536));
        writer.EndElement();
        writer.EndObject();
    }

    internal IBlock GetChildWriter()
    {
        return exportList;
    }

    internal int NextIndex()
    {
        // Because of the post-increment, the first call returns 0 and the next returns 1, and
        // WriteTo records how many indices have been handed out so far.
        return nextIndex++;
    }

    internal int TakeNextIndex()
    {
        return NextIndex();
    }

    internal void InsertChild(int index, IBlock block)
    {
        ((ChildBlockWriter) children).AddChild(index, block);
    }
}
