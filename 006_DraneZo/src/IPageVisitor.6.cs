/// <summary>
/// Visitor that receives one page for each call.
/// </summary>
internal interface IPageVisitor { void VisitPage(DraneZo.Page page); }
