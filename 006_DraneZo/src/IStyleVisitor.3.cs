/// <summary>
/// Visits a style using the given GraphicsContext.
/// </summary>
internal interface IStyleVisitor {
  void VisitStyle(GraphicsContext context);
}
