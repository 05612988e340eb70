/// <summary>
/// Script runtime facade for reading and setting globals and building functions from expression
/// trees. It also invokes methods, evaluates expressions, looks up prototypes, escapes and
/// unescapes text, and creates typed instances.
/// </summary>
internal interface IScriptHost {
    AsyncHost GetGlobal();
    void SetGlobal(string name, object value);
    IProperty CreateFunction(string name, ExpressionNode body);
    void InvokeMethod(object target, object method, object[] args);
    object Evaluate(IProperty property, ExpressionNode expression);
    object Evaluate(string name, ExpressionNode expression);
    wvq GetPrototype();
    wvq FindPrototype(string name);
    string Escape(string text);
    string Unescape(string text);
    nra<T> CreateInstance<T>();
}
