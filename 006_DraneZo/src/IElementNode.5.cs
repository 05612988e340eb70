/// <summary>
/// Describes a node that holds ChildElement entries, which are added one at a time and removed by
/// name.
/// </summary>
internal interface IElementNode : IXmlNodeHandler
{
    IDocumentMetadata GetFirst();
    NodeInfo GetLast();
    ChildElement GetItem();
    ChildElement[] GetItems();
    bool IsEmpty();
    void Add(ChildElement element);
    void RemoveByName(string name);
}
