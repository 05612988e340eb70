/// <summary>
/// Measures text items, gets an element's layout and creates layout runs for strings.
/// </summary>
internal interface ITextLayoutEngine
{
    System.Drawing.RectangleF MeasureText(TextItem text);
    TextLayout GetLayout(Element2 element);
    LayoutRun CreateRun(LayoutContext context, TextLayout layout, string text);
}
