/// <summary>
/// Stream object with bounds that exposes size, axis range, items, border, layout, page,
/// background, foreground, and several related named-value maps.
/// </summary>
internal interface ISheetContainer : IStreamObject, IBoundsProvider
{
INumericValue GetSize();
IAxisRange GetAxisRange();
IMutableNodeList GetItems();
IDocumentNodeMap GetBorder();
INamedValueMap GetOwner();
INamedValueMap GetResources();
PdfStream GetLayout();
INamedValueMap GetContainer();
ITimestamped GetPage();
INumericValue GetBackground();
INumericValue GetForeground();
INamedValueMap GetRoot();
INamedValueMap GetSource();
INamedValue GetDefinition();
}
