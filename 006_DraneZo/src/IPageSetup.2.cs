/// <summary>
/// Describes page setup: the document, page number, header, footer and body lists, a settable page
/// size and settable margins, and the orientation.
/// </summary>
interface IPageSetup : IFormulaEvaluator, IParagraphState, IPdfObject, IDocumentNode
{
    ITagNode GetDocument();
    INumericValue2 GetPageNumber();
    INodeList3 GetHeader();
    INodeList3 GetFooter();
    INodeList3 GetBody();
    PageSizeInfo GetPageSize();
    void SetPageSize(PageSizeInfo size);
    IMarkupNode GetMargins();
    void SetMargins(IMarkupNode margins);
    PageOrientation GetOrientation();
}
