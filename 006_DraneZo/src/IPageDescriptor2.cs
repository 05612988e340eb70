/// <summary>
/// Exposes page information as an IObjectProperties through GetPageInfo.
/// </summary>
internal interface IPageDescriptor2
{
	IObjectProperties GetPageInfo();
}
