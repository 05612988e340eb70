/// <summary>
/// Exposes document, window, navigator and context objects, and renders RenderNode or zcj nodes.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Provider(ProviderKind.Host)]
internal interface IDocumentModel
{
    lcd GetDocument();
    ayz GetWindow();
    aaab GetNavigator();
    EvaluationContext GetContext();
    void Render(RenderNode node);
    void Render(zcj node);
}
