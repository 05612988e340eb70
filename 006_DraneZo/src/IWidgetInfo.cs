/// <summary>
/// Form widget view that exposes its annotation, parent dictionary, names, value, nullable max
/// length, default and export values, tooltip, action and label.
/// </summary>
internal interface IWidgetInfo : IRenderHost, IContentHost
{
    WidgetAnnotation GetWidget();
    string GetName();
    PdfDictionary GetParent();
    IStringSource GetValue();
    System.Nullable<int> GetMaxLength();
    string GetDefaultValue();
    string GetToolTip();
    string GetFullName();
    string GetExportValue();
    IMetadataProvider GetAction();
    string GetLabel();
}
