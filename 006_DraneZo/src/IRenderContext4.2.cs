/// <summary>
/// Exposes cursor, layout, selection and an integer depth for rendering.
/// </summary>
internal interface IRenderContext4
{
	ybb GetCursor();

	jmn GetLayout();

	int GetDepth();

	pxw GetSelection();
}
