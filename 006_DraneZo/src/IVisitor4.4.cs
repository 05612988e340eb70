/// <summary>
/// Visits an IActionRegistry.
/// </summary>
internal interface IVisitor4 {
  void Visit(IActionRegistry registry);
}
