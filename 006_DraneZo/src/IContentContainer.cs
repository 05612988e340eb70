/// <summary>
/// Inherits several contracts at once, so an implementer must satisfy them all.
/// </summary>
internal interface IContentContainer : IContentGroup, FontProgram, IContentElement, IStyleContext2, IDocumentNode
{
    INodeList GetItems();
    PdfDictionary GetResources();
    AnnotationInfo GetAnnotation();
}
