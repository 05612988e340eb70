/// <summary>
/// Statistics for a wrapped diagram document, where only the page count is set, taken as the Count
/// of the document's Pages collection; no other statistics field is filled in here.
/// </summary>
internal sealed class DocumentStatisticsProvider3 : DocumentAnalyzer {
private readonly DiagramDocument document;
public DocumentStatisticsProvider3(DiagramDocument document) {
this.document = document;
}
protected override GalnoRas.Metadata.Formats.Document.DocumentStatistics ComputeStatistics() {
GalnoRas.Metadata.Formats.Document.DocumentStatistics statistics = new GalnoRas.Metadata.Formats.Document.DocumentStatistics();
statistics.SetPageCount(((Aspose.Diagram.Collection)document.GetDocument().Pages).Count);
return statistics;
}
}
