/// <summary>
/// Adds operator visitors, adds or removes lists of readable streams, and gets or sets a count.
/// </summary>
internal interface INodeCollection
{
    void AddNode(IOperatorVisitor node);
    void AddRange(System.Collections.Generic.List<IReadableStream> items);
    void RemoveRange(System.Collections.Generic.List<IReadableStream> items);
    int GetCount();
    void SetCount(int count);
}
