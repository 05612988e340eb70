/// <summary>
/// Lays out from one iwn into another at a PointF location with a SizeF size.
/// </summary>
internal interface ILayoutEngine
{
	void Layout(iwn source, iwn target, ttu options, System.Drawing.PointF location, System.Drawing.SizeF size);
}
