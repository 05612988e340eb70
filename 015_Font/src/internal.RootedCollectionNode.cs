/// <summary>
/// A parse node with one suffix, three prefixes and a single SafeAsciiWriter child. When a
/// SafeAsciiWriter attaches, its text is recorded as a live FontCommand in the root ContextHolder's
/// context. Reset installs a fresh root before the base reset runs.
/// </summary>
internal sealed class RootedCollectionNode : GuardedDecoder
{
    private ContextHolder root;
    public RootedCollectionNode(ParseOptions options, GuardedDecoder parent) : base(options, parent)
    {
        Suffixes = new byte[][] { System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182254)) };
        Prefixes = new byte[][] {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182523)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182540)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182560))
        };
        SearchNode[] children = new SearchNode[] { new SafeAsciiWriter(options, this) };
        SetChildren(children);
    }
    public ContextHolder GetRoot() { return root; }
    public void SetRoot(ContextHolder holder) { root = holder; }
    public override void Reset()
    {
        root = new ContextHolder();
        base.Reset();
    }
    /// <summary>
    /// Every step, whatever its value, goes to the base implementation.
    /// </summary>
    protected override void Advance(int step)
    {
        switch (step)
        {
            default:
                base.Advance(step);
                break;
        }
    }
    /// <summary>
    /// The root starts out null, so Reset or SetRoot must run before a writer attaches. The command
    /// is added before the base handles the attach.
    /// </summary>
    public override void OnAttach(object item)
    {
        SafeAsciiWriter writer = item as SafeAsciiWriter;
        if (writer != null)
        {
            FontCommand command = new FontCommand();
            command.SetText(writer.GetText());
            command.SetKind(EntryKind.live);
            GetRoot().Context().Add(command);
        }
        base.OnAttach(item);
    }
}
