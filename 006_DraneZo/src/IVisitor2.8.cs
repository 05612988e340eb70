/// <summary>
/// Visitor with one Visit overload for each of three node types.
/// </summary>
internal interface IVisitor2 {
  void Visit(ugu node);
  void Visit(vpe node);
  void Visit(IVisitableC.utz node);
}
