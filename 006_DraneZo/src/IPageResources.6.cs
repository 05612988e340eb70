/// <summary>
/// Script evaluator that also stores page resources by type, name and key, listed by index or
/// optionally with inherited ones.
/// </summary>
internal interface IPageResources : IScriptEvaluator
{
    int GetResourceCount();
    void AddResource(string type, string name, string key, EntryValue value);
    PageResource GetResourceAt(int index);
    ResultList<object> GetResources(bool includeInherited);
}
