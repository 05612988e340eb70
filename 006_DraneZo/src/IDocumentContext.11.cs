/// <summary>
/// Gives access to a document's settings, style sheet, layers, fields, handlers, ILogger and theme.
/// SetOptions accepts a LayoutPolicy.
/// </summary>
internal interface IDocumentContext
{
    ISettings GetSettings();
    IStyleSheet2 GetStyleSheet();
    ILayerSet GetLayers();
    IFieldSet GetFields();
    IHandlerSet2 GetHandlers();
    ILogger GetResources();
    ITheme GetTheme();
    void SetOptions(LayoutPolicy policy);
}
