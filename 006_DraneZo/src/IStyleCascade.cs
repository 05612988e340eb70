/// <summary>
/// Cascades a node host over a state set, computes or inherits an IByteCursor for a content state,
/// optionally with defaults, and resets.
/// </summary>
internal interface IStyleCascade
{
    INodeHost Cascade(INodeHost host, IStateSet states);
    IByteCursor Compute(INodeHost host, IStateSet states, ContentState state);
    IByteCursor Compute(StateDefaults defaults, INodeHost host, IStateSet states, ContentState state);
    IByteCursor Inherit(INodeHost host, IStateSet states, ContentState state);
    void Reset();
}
