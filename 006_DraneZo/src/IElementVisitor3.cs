/*
 * Visitor with one Visit overload per element type, chosen by the argument's static type;
 * DrainQueue is the one differently named member.
 */
#nullable disable
internal interface IElementVisitor3
{
  void Visit(TextFormat p0);

  void Visit(ResourceList p0);

  void Visit(RenderItem p0);

  void Visit(FlowContainer p0);

  void DrainQueue(DisposableQueue p0);

  void Visit(Polyline p0);

  void Visit(ShapeCollection p0);

  void Visit(VersionSpec p0);

  void Visit(NodeAcceptor p0);
}
