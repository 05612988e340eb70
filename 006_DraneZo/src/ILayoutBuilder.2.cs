/// <summary>
/// Builds a layout inside a rectangle, with a measureOnly switch, and can clone itself or report
/// whether it is empty.
/// </summary>
internal interface ILayoutBuilder
{
	ILayoutBuilder Clone();
	ElementResult CreateLayout(System.Drawing.RectangleF bounds, LayoutOptions options, bool measureOnly);
	bool IsEmpty();
}
