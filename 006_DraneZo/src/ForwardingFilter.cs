internal sealed class ForwardingFilter : FilterBase {
    internal IGraphicsContext2 Inner;
    public ForwardingFilter(DrawContext context, IGraphicsContext2 inner) : base(context) {
        Inner = inner;
    }
    internal override FilterResult Evaluate(bool flag) {
        // Asks the wrapped context for its composite mode, passing the flag through unchanged, so
        // this filter adds no logic of its own.
        return Inner.GetCompositeMode(flag);
    }
    internal override void Apply(FilterResult result, bool flag) {
        Inner.Apply(result, flag);
    }
    /// <summary>
    /// Both arguments are ignored because this filter keeps no state of its own to clear.
    /// </summary>
    public override void Reset(bool first, bool second) {
    }
}
