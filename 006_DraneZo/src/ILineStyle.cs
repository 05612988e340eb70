/// <summary>
/// A content node and PdfObject that exposes its start and end points as IMutableText and its dash
/// pattern as INumericValue.
/// </summary>
internal interface ILineStyle : IContentNode, PdfObject, IDocumentNode3
{
    IMutableText GetStartPoint();
    IMutableText GetEndPoint();
    INumericValue GetDashPattern();
}
