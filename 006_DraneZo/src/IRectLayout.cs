/// <summary>
/// Cloneable layout that lays out within a RectangleF using yjx options and a fit flag, returns a
/// pee, and can report whether it is empty.
/// </summary>
internal interface IRectLayout
{
	IRectLayout Clone();

	pee Layout(System.Drawing.RectangleF bounds, yjx options, bool fit);

	bool IsEmpty();
}
