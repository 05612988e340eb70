/*
 * Abstract base for a script environment. It covers globals, variables, scopes, function lookup,
 * function creation and invocation, method calls, string escaping and a typed cache.
 */
using System.Collections.Generic;

internal abstract class ScriptContext : IScriptContext
{
    /// <summary>
    /// SpecialName flags GetGlobals as a specially named member in metadata.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public abstract Dispatcher GetGlobals();
    public abstract void SetVariable(string name, object value);
    public abstract void Bind(CssNode node);
    public abstract void Initialize(Dictionary<string, rtf> values);
    public abstract tln GetFunction(string name, QueryRequest request);
    public abstract tln Create(string name, axd defaultArgument, QueryRequest request);
    /// <summary>
    /// Invoke has two overloads: one calls an already resolved tln, the other names the function;
    /// both pass a QueryRequest.
    /// </summary>
    public abstract object Invoke(tln function, QueryRequest request);
    public abstract object Invoke(string name, QueryRequest request);
    public abstract AttributeSet2 GetRootScope();
    public abstract void CallMethod(object target, object method, params object[] args);
    public abstract string Escape(string text);
    public abstract string Unescape(string text);
    /// <summary>
    /// GetCache is generic, so each type argument T yields its own IHandler&lt;T&gt;.
    /// </summary>
    public abstract IHandler<T> GetCache<T>();
    public abstract AttributeSet2 GetScope(string name);
}
