/// <summary>
/// Script engine facade: it sets globals, resolves and evaluates names or source text, invokes a
/// target with a this value and arguments, builds attribute-bag contexts and scopes, and escapes
/// strings.
/// </summary>
internal interface IScriptHost
{
    DelegateInvokerBase Engine();
    void SetGlobal(string name, object value);
    Descriptor Resolve(string name, ProviderFactory2 factory);
    void Invoke(object target, object thisValue, object[] arguments);
    object Evaluate(Descriptor descriptor, ProviderFactory2 factory);
    object Evaluate(string script, ProviderFactory2 factory);
    AttributeBag CreateContext();
    AttributeBag GetScope(string name);
    string Escape(string value);
    string Unescape(string value);
    IHandler3<T> Get<T>();
}
