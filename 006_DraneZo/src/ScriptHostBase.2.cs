/*
 * An abstract script host for subclasses to complete. It manages globals, location and headers,
 * resolves names to script references in a browsing context or frame, evaluates a reference or a
 * code string, and invokes callables. It also quotes and escapes text, creates typed converters
 * and returns scopes.
 */
using System.Collections.Generic;

internal abstract class ScriptHostBase : IScriptHost
{
    public abstract BindingBase2 GetGlobals();

    public abstract void SetGlobal(string name, object value);

    public abstract void SetLocation(LocationBase location);

    public abstract void SetHeaders(Dictionary<string, HeaderSource> headers);

    public abstract ScriptReference Lookup(string name, BrowsingContext context);

    public abstract ScriptReference Lookup(string name, ScriptFrame frame, BrowsingContext context);

    public abstract object Evaluate(ScriptReference reference, BrowsingContext context);

    public abstract object Evaluate(string code, BrowsingContext context);

    public abstract NodeBase2 GetScope();

    /// <summary>
    /// Invoke takes the callee, then the value used as this, then the arguments as a params array.
    /// </summary>
    public abstract void Invoke(object target, object thisArg, params object[] args);

    public abstract string Quote(string text);

    public abstract string Escape(string text);

    public abstract IListener2<T> CreateConverter<T>();

    public abstract NodeBase2 GetScope(string name);
}
