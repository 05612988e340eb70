/// <summary>
/// Gathers the output of its one BytecodeWriter child into an EntryCollection. The child is built
/// with this collector as its parent, and each BytecodeWriter later passed to OnAttach adds its
/// GetOutput() result to the list.
/// </summary>
internal sealed class ElementCollector : GuardedDecoder
{
    private EntryCollection nodeList;

    public ElementCollector(ParseOptions options)
        : base(options, null)
    {
        SearchNode[] children = new GuardedDecoder[1]
        {
            new BytecodeWriter(options, this, true, true)
        };
        SetChildren(children);
        Suffixes = new byte[0][];
        Prefixes = new byte[0][];
    }

    public EntryCollection GetNodeList()
    {
        return nodeList;
    }

    public void SetNodeList(EntryCollection value)
    {
        nodeList = value;
    }

    public override void Reset()
    {
        // The list is replaced before base.Reset runs. Because nodeList starts null, Reset or
        // SetNodeList must run before any OnAttach call that receives a BytecodeWriter.
        SetNodeList(new EntryCollection());
        base.Reset();
    }

    public override void OnAttach(object item)
    {
        BytecodeWriter writer = item as BytecodeWriter;
        if (writer != null)
        {
            GetNodeList().Add(writer.GetOutput());
        }
        base.OnAttach(item);
    }

    protected override void Advance(int count)
    {
        base.Advance(count);
    }
}
