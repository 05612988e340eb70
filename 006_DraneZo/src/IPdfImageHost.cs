/// <summary>
/// Node that combines the PDF resource-host, path and document-context interfaces and also yields a
/// DraneZo.XImage.
/// </summary>
internal interface IPdfImageHost : IDocumentNode, IPlainSpec, IDocumentContext6, IPdfResourceHost, IPathContainer
{
    DraneZo.XImage GetImage();
}
