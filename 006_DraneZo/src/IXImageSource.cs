/// <summary>
/// Combines several document interfaces and adds access to an XImage.
/// </summary>
internal interface IXImageSource : IDocumentContext, IPdfOperatorItem, aafi, IPageResources, INodeGroup {
    DraneZo.XImage GetXImage();
}
