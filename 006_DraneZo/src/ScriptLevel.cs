/// <summary>
/// Script positions for text: subscript, superscript and regular, with Subscript as the zero
/// default. An abstract script host base implementing IScriptScope is declared alongside.
/// </summary>
internal enum ScriptLevel : int {
    Subscript = 0,
    Superscript = 1,
    Regular = 2,
}
/// <summary>
/// Declares every IScriptScope member as abstract and adds context, bindings and settings-based
/// lookup for subclasses to supply.
/// </summary>
internal abstract class ScriptHostBase : IScriptScope {
    [System.Runtime.CompilerServices.SpecialName]
    public abstract ActionScheduler GetScope();
    public abstract void Bind(string name, object value);
    public abstract void SetContext(BrushBase4 context);
    public abstract void SetBindings(System.Collections.Generic.Dictionary<string, ElementOwner> bindings);
    public abstract ParseResult2 Lookup(string source, CreationContext context);
    public abstract ParseResult2 LookupWithContext(string source, ParseSettings settings, CreationContext context);
    public abstract object Evaluate(ParseResult2 parsed, CreationContext context);
    public abstract object EvaluateName(string source, CreationContext context);
    public abstract ValueNode3 GetGlobal();
    /// <summary>
    /// The params keyword lets callers pass arguments one by one, and the method still satisfies
    /// the interface's object array parameter.
    /// </summary>
    public abstract void Invoke(object function, object target, params object[] arguments);
    public abstract string GetQualifiedName(string name);
    public abstract string ResolveName(string name);
    public abstract IMessageReceiver<T> GetService<T>();
    public abstract ValueNode3 GetProperty(string name);
}
