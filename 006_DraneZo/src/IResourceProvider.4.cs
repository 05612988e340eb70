/// <summary>
/// Exposes pen, brush and color sets along with a page count.
/// </summary>
internal interface IResourceProvider
{
	tnl GetPenSet();

	dxe GetBrushSet();

	int GetPageCount();

	tlg GetColorSet();
}
