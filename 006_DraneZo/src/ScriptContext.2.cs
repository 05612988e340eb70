/*
 * Abstract script host that exposes globals and named scopes, sets variables, and binds handlers.
 * It finds functions by name and scope, and it evaluates either ScriptFunction objects or raw
 * script text within an EvalContext. It also invokes methods on targets, escapes and unescapes
 * text, and creates typed consumers.
 */
using System.Collections.Generic;

internal abstract class ScriptContext : IScriptHost2
{
    public abstract ScriptBridge GetGlobals();

    public abstract void SetVariable(string name, object value);

    public abstract void Bind(ScriptBinding binding);

    public abstract void SetHandlers(Dictionary<string, ScriptHandler> handlers);

    public abstract ScriptFunction GetFunction(string name, EvalContext context);

    public abstract ScriptFunction Lookup(string name, LookupScope scope, EvalContext context);

    public abstract object EvaluateNode(ScriptFunction function, EvalContext context);

    public abstract object EvaluateText(string script, EvalContext context);

    public abstract NodeBase GetRootScope();

    /// <summary>
    /// Because the arguments are declared with params, callers can list them inline, and a call
    /// that passes none receives a zero-length array.
    /// </summary>
    public abstract void InvokeMethod(object target, object method, params object[] arguments);

    public abstract string Escape(string text);

    public abstract string Unescape(string text);

    public abstract IConsumer<T> CreateObject<T>();

    public abstract NodeBase GetScope(string name);
}
