/// <summary>
/// Document node that also yields its XImage.
/// </summary>
internal interface IImageElement: IDocumentNode5, ITextOperator, IPageNode, IResourceHolder, IPageTreeNode
{
  DraneZo.XImage GetXImage();
}
