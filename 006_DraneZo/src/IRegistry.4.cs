/// <summary>
/// Registers handlers by name, type and path, then counts, indexes and queries them.
/// </summary>
internal interface IRegistry : IExpressionEvaluator
{
    int GetCount();
    void Register(string name, string type, string path, aaif handler);
    qjf GetAt(int index);
    ecu<object> Query(bool includeAll);
}
