/// <summary>
/// Script host contract. It exposes globals, root and named namespaces, property setting, and
/// member and value lookup within a RenderContext2. It also covers invocation with an argument
/// array, string escaping and unescaping, and typed service lookup.
/// </summary>
internal interface IScriptHost
{
    global::ActionInvoker GetGlobals();
    void SetProperty(string name, object value);
    global::IResult GetMember(string name, global::RenderContext2 context);
    void Invoke(object target, object method, object[] args);
    object GetValue(global::IResult result, global::RenderContext2 context);
    object GetValueByName(string name, global::RenderContext2 context);
    global::OptionSet GetRoot();
    global::OptionSet GetNamespace(string name);
    global::System.String Escape(global::System.String text);
    global::System.String Unescape(global::System.String text);
    global::IHandler<T> GetService<T>();
}
