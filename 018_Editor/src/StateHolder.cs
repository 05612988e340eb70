/// <summary>
/// Holder for a flags byte, a count and a prioritized node.
/// </summary>
internal sealed class StateHolder {
    private byte flags;

    private int count;

    private PrioritizedNode node;

    public StateHolder() {
    }
}
