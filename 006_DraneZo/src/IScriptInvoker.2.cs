/// <summary>
/// Invokes script members by string name and integer id. Overloads take one to three boolean flags,
/// a single object or double argument with an optional flag, or an object array. The number-flag
/// and double overloads return a double, and the rest return an object. RegisterHandler takes a
/// list of names.
/// </summary>
internal interface IScriptInvoker
{
    object InvokeWithFlags(string name, int id, bool first, bool second);
    double InvokeNumberFlag(string name, int id, bool flag);
    object InvokeWithObject(string name, int id, object argument);
    double InvokeDouble(string name, int id, double argument);
    double InvokeDoubleFlag(string name, int id, double argument, bool flag);
    object InvokeWithObjectFlag(string name, int id, object argument, bool flag);
    object InvokeWithThreeFlags(string name, int id, bool first, bool second, bool third);
    double InvokeNumberFlags(string name, int id, bool first, bool second);
    object InvokeParams(string name, int id, object[] arguments);
    void RegisterHandler(ValueList<string> names);
}
