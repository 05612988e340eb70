/// <summary>
/// Script environment contract that binds names to values, parses source into results, evaluates
/// parsed results or names, and invokes a function with a target and arguments. It also reaches the
/// global value, named properties, qualified and resolved names, and typed services.
/// </summary>
internal interface IScriptScope {
    ActionScheduler GetScope();
    void Bind(string name, object value);
    ParseResult2 Lookup(string source, CreationContext context);
    void Invoke(object function, object target, object[] arguments);
    object Evaluate(ParseResult2 parsed, CreationContext context);
    object EvaluateName(string source, CreationContext context);
    ValueNode3 GetGlobal();
    ValueNode3 GetProperty(string name);
    string GetQualifiedName(string name);
    string ResolveName(string name);
    IMessageReceiver<T> GetService<T>();
}
