internal sealed partial class ElementRemovalHandler : ContextEnumerableBase {
    internal ElementRemovalHandler(ContextOwner owner, ContextKey key) : base(owner) {
        contextKey = key;
    }
    /// <summary>
    /// Runs the base detach first, then removes the key stored at construction from the context
    /// list of the owner's ScriptEngine.
    /// </summary>
    internal override void Detach(SearchOptions options) {
        base.Detach(options);
        ((ScriptEngine)GetOwner().Context).GetService<ContextService>().GetContexts().Remove(contextKey);
    }
}
