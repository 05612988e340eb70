/// <summary>
/// Graphics node spanning a start and an end text node, with items.
/// </summary>
internal interface IRange : IGraphicsNode, IDocumentNode, INodeBase {
    ITextNode GetStart();
    ITextNode GetEnd();
    IMeasurable2 GetItems();
}
