/// <summary>
/// Combines several content contracts and adds only access to the DraneZo.XImage.
/// </summary>
internal interface IImageElement : IContentSource2, IContentOperator, ContentItem2, ChildPage, IContainerNode
{
	DraneZo.XImage GetImage();
}
