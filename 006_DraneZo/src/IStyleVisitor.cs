/// <summary>
/// Visits a style node.
/// </summary>
interface IStyleVisitor {
  void Visit(StyleNode node);
}
