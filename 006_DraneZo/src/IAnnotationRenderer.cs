/// <summary>
/// Renders into a document handle, with an overload that also takes a pug resources argument.
/// </summary>
internal interface IAnnotationRenderer
{
    void Render(IDocumentHandle document);
    void Render(IDocumentHandle document, pug resources);
}
