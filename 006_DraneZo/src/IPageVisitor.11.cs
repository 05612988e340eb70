/// <summary>
/// Visits a Page together with an IPageContentProcessor.
/// </summary>
internal interface IPageVisitor {
  void Visit(DraneZo.Page page, IPageContentProcessor processor);
}
