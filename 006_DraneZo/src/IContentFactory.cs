/// <summary>
/// Reports its ContentKind and creates an IDataReader from a render surface, a page context, a
/// float scale and a cancellation token.
/// </summary>
[Attribute2(IAttributeValue2.Members)]
internal interface IContentFactory
{
	ContentKind GetKind();
	IDataReader Create(IRenderSurface surface, IPageContext context, float scale, System.Threading.CancellationToken cancellationToken);
}
