/// <summary>
/// Dynamic-invoker table of name, value and type entries, with a count, indexed lookup and find.
/// </summary>
internal interface IDataTable : IDynamicInvoker
{
    int GetCount();
    void Add(string name, string value, string type, ParseFlags flags);
    ItemLookup Get(int index);
    ItemList<object> Find(bool all);
}
