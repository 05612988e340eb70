/*
 * Visitor with one Visit overload per element kind, chosen by the argument's static type,
 * including one for IDeclaration.
 */
#nullable disable
internal interface IVisitor5
{
  void Visit(TextStyle4 p0);

  void Visit(PositionedElement2 p0);

  void Visit(ItemGroup2 p0);

  void Visit(GroupElement2 p0);

  void Visit(ElementList4 p0);

  void Visit(Outline2 p0);

  void Visit(TextRegion p0);

  void Visit(FieldRun p0);

  void Visit(IDeclaration p0);
}
