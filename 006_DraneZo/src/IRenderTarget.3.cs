/// <summary>
/// Renders a document that is supplied as a visitor.
/// </summary>
internal interface IRenderTarget
{
    void Render(IVisitor5 document);
}
