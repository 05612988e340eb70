/// <summary>
/// Script host that provides globals, variables, function lookup and method invocation. It
/// evaluates a function or source text in a ScriptContext, returns the root or a named scope,
/// escapes and unescapes text, and creates generic consumers.
/// </summary>
internal interface IScriptHost2
{
    ScriptBridge GetGlobals();
    void SetVariable(string name, object value);
    ScriptFunction GetFunction(string name, ScriptContext context);
    void InvokeMethod(object target, object method, object[] arguments);
    object EvaluateNode(ScriptFunction function, ScriptContext context);
    object EvaluateText(string script, ScriptContext context);
    NodeBase GetRootScope();
    NodeBase GetScope(string name);
    string Escape(string text);
    string Unescape(string text);
    IConsumer<T> CreateObject<T>();
}
