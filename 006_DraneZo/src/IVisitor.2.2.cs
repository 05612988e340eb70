/// <summary>
/// Visitor with one Visit overload for each of DocumentRoot, ElementNode and AttributeNode.
/// </summary>
internal interface IVisitor
{
  void Visit(DocumentRoot node);

  void Visit(ElementNode node);

  void Visit(AttributeNode node);
}
