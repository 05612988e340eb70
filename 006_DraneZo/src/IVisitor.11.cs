/*
 * Single visit method that accepts an IBrushVisitor argument.
 */
#nullable disable
internal interface IVisitor
{
  void Visit(IBrushVisitor p0);
}
