/// <summary>
/// Visitor that handles a Page through VisitPage.
/// </summary>
internal interface IPageVisitor
{
  void VisitPage(DraneZo.Page page);
}
