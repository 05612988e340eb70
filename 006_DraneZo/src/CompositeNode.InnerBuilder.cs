sealed partial class CompositeNode : ayn {
    /// <summary>
    /// Filled lazily, because GetInner puts a kjl here when it is null, so read it through GetInner
    /// rather than directly.
    /// </summary>
    private IChainedBuilder inner;
    public CompositeNode(IChainedBuilder builder) {
        inner = builder;
    }
    public override gbw Wrap(ykf context) {
        var result = Evaluate(context);
        return new qco(result);
    }
    public override void SetInner(IChainedBuilder builder) {
        GetInner().__nc9f598ad047bb8a80cc4816f(builder);
    }
    /// <summary>
    /// The copy holds whatever the inner builder's __nd5649dcea597cd3d2ac55f54() returns, not this
    /// node's inner builder itself.
    /// </summary>
    public override ayn __nd5649dcea597cd3d2ac55f54() {
        var copy = new CompositeNode();
        copy.SetWrapped(GetInner().__nd5649dcea597cd3d2ac55f54());
        return copy;
    }
    /// <summary>
    /// The context's gjfx and gjfy values go to the inner builder's Build, and an unset inner
    /// becomes a kjl first.
    /// </summary>
    public override ggo Evaluate(ykf context) {
        var result = GetInner().Build(context.gjfx(), context.gjfy());
        return result;
    }
    public IChainedBuilder GetInner() {
        if (inner == null) {
            inner = new kjl();
        }
        return inner;
    }
    public void SetWrapped(IChainedBuilder builder) {
        inner = builder;
    }
}
