/// <summary>
/// Mutable collection of ElementEntry items under an IXmlContext parent; entries are added whole
/// and removed by name.
/// </summary>
internal interface IElementCollection : IXmlNodeAccessor
{
    IXmlContext GetParent();
    EntryMap GetEntries();
    ElementEntry GetFirst();
    ElementEntry[] GetAll();
    bool IsEmpty();
    void Add(ElementEntry entry);
    void Remove(string name);
}
