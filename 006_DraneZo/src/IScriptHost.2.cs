/// <summary>
/// Hosts scripts: globals, named lookups, function calls, evaluation of parsed or source scripts in
/// a browsing context, scopes, quoting, escaping and converters.
/// </summary>
internal interface IScriptHost
{
    BindingBase2 GetGlobals();
    void SetGlobal(string name, object value);
    yzw Lookup(string name, BrowsingContext context);
    void Invoke(object function, object target, object[] arguments);
    object Evaluate(yzw script, BrowsingContext context);
    object Evaluate(string script, BrowsingContext context);
    NodeBase2 GetScope();
    NodeBase2 GetScope(string name);
    string Quote(string value);
    string Escape(string value);
    IListener2<T> CreateConverter<T>();
}
