/// <summary>
/// A terminal GuardedDecoder configured with one ASCII suffix, six ASCII prefixes and two child
/// nodes, primary first and secondary second. As children attach, their results go into a
/// StateHolder, which also keeps the highest level seen. Reset or SetSessionState must supply that
/// holder before OnAttach runs.
/// </summary>
internal sealed class MessageHandler : GuardedDecoder {
    private StateHolder state;
    public MessageHandler(ParseOptions options, GuardedDecoder parent) : base(options, parent) {
        SetTerminal(true);
        Suffixes = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182737))};
        Prefixes = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182749)), System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182763)), System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195562)), System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195568)), System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195542)), System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195548))};
        SetChildren(new SearchNode[]{new PrimaryNode(options, this), new SecondaryNode(options, this)});
    }
    public StateHolder GetSessionState() {
        return state;
    }
    public void SetSessionState(StateHolder value) {
        state = value;
    }
    /// <summary>
    /// Creates a fresh holder so that results and depth from an earlier pass are not carried over.
    /// </summary>
    public override void Reset() {
        state = new StateHolder();
        base.Reset();
    }
    protected override void Advance(int count) {
        base.Advance(count);
    }
    public override void OnAttach(object child) {
        SecondaryNode secondary = child as SecondaryNode;
        if (secondary != null) {
            ((PrimaryNode)GetChildren()[0]).SetEnabled(false);
            state.GetContext().Add(secondary.GetResult());
            // Depth keeps the maximum: a depth of 2 with a result at level 5 becomes 5, while a
            // result at level 1 leaves it at 2.
            state.SetDepth(state.GetDepth() >= secondary.GetResult().GetLevel() ? state.GetDepth() : secondary.GetResult().GetLevel());
        } else {
            PrimaryNode primary = child as PrimaryNode;
            if (primary != null) {
                state.GetContext().Add(primary.GetResult());
                state.SetDepth(state.GetDepth() >= primary.GetResult().GetLevel() ? state.GetDepth() : primary.GetResult().GetLevel());
            }
        }
        base.OnAttach(child);
    }
}
