/// <summary>
/// Exposes a layout along with its outer and inner bounds, center, size, origin and path.
/// </summary>
internal interface ILayoutProvider
{
	abi GetLayout();

	cyx GetOuterBounds();

	cyx GetInnerBounds();

	cyx GetCenter();

	cyx GetSize();

	cyx GetOrigin();

	sro GetPath();
}
