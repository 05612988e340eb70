/// <summary>
/// Adds a settable name and settable yjv data to ILinkedNode.
/// </summary>
internal interface IDocumentPart : ILinkedNode
{
    string GetName();
    void SetName(string value);
    yjv GetData();
    void SetData(yjv value);
}
