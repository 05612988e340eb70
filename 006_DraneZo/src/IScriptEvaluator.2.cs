/// <summary>
/// Named, indexed evaluation through overloads that differ in defaults, flags, arguments and result
/// type, plus function registration.
/// </summary>
internal interface IScriptEvaluator
{
    object Evaluate(string name, int index, bool flag, bool strict);
    double Evaluate(string name, int index, bool flag);
    /// <summary>
    /// A literal 0 binds to the double overload below, since int converts better to double than to
    /// object.
    /// </summary>
    object Evaluate(string name, int index, object defaultValue);
    double Evaluate(string name, int index, double defaultValue);
    double Evaluate(string name, int index, double defaultValue, bool strict);
    object Evaluate(string name, int index, object defaultValue, bool strict);
    object Evaluate(string name, int index, bool flag, bool strict, bool optional);
    /// <summary>
    /// Shares the parameters of the object-returning four-argument Evaluate; C# cannot overload by
    /// return type alone.
    /// </summary>
    double Evaluate2(string name, int index, bool flag, bool strict);
    object Evaluate(string name, int index, object[] arguments);
    void RegisterFunctions(Registry2<string> registry);
}
