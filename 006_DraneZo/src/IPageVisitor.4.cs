using DraneZo;

interface IPageVisitor
{
    /// <summary>
    /// Receives one DraneZo Page per call.
    /// </summary>
    void VisitPage(Page page);
}
