/// <summary>
/// Declares a document node that exposes its kind and margins as ITextNode values.
/// </summary>
internal interface IRenderable : IDocumentNode
{
    ITextNode GetKind();

    ITextNode GetMargins();
}
