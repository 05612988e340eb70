/// <summary>
/// Receives a page index, a count and a wyz layout per call.
/// </summary>
internal interface IPageLayoutVisitor
{
    void VisitPage(int index, int count, wyz layout);
}
