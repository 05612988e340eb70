/*
 * Script host contract: set variables by name, evaluate source strings or prebuilt Command2
 * bindings against a DocumentSession2, invoke with argument arrays, look objects up from the root
 * or by name, resolve or normalize names, and fetch typed handlers by generic type.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IScriptEngine {
    DelegateInvoker3 GetContext();
    void SetVariable(string p0, object p1);
    Command2 CreateBinding(string p0, DocumentSession2 p1);
    void Invoke(object p0, object p1, object[] p2);
    object Evaluate(Command2 p0, DocumentSession2 p1);
    object Evaluate(string p0, DocumentSession2 p1);
    NodeBase GetRootObject();
    NodeBase GetObject(string p0);
    string ResolveName(string p0);
    string Normalize(string p0);
    IHandler3<T> GetHandler<T>();
}
