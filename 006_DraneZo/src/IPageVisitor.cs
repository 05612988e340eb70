/// <summary>
/// Page visitor with visits for pages and text elements and a Complete call.
/// </summary>
internal interface IPageVisitor
{
void VisitText(DraneZo.Page page, TextElement2 element);
void VisitPage(DraneZo.Page page);
void Complete();
}
