/// <summary>
/// Script invoker that also binds names to targets, counts and fetches items, and returns values.
/// </summary>
internal interface IScriptRuntime : IScriptInvoker
{
    int GetCount();
    void Bind(string name, string type, string source, nwd target);
    bze GetItem(int index);
    elw<object> GetValues(bool all);
}
