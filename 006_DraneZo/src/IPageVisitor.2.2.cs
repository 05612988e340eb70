/// <summary>
/// Visitor that receives a DraneZo.Page through a single VisitPage method.
/// </summary>
internal interface IPageVisitor
{
  void VisitPage(DraneZo.Page page);
}
