/// <summary>
/// Sets variables, builds ebj nodes from source text, evaluates nodes or text against a www
/// context, invokes functions and resolves ValueNode names.
/// </summary>
internal interface IScriptHost
{
    CallbackDispatcher Scope();
    void SetVariable(string name, object value);
    ebj CreateNode(string source, www context);
    void Invoke(object function, object target, object[] arguments);
    object Evaluate(ebj node, www context);
    object EvaluateText(string source, www context);
    ValueNode GetRoot();
    ValueNode Resolve(string name);
    string Normalize(string text);
    string Escape(string text);
    IHandler<T> GetHandler<T>();
}
