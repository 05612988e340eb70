/// <summary>
/// Gives a document's resource, action, form, content, layer and annotation tables, its outlines
/// object, and change subscription.
/// </summary>
internal interface IDocumentContext2
{
    ResourceTable GetResources();
    ActionTable GetActions();
    FormTable GetForms();
    ContentTable GetContents();
    LayerTable GetLayers();
    ILogger2 GetOutlines();
    AnnotationTable GetAnnotations();
    void Subscribe(ChangeListener listener);
}
