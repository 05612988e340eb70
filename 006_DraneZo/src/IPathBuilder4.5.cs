/// <summary>
/// Fluent path builder: every member returns an IPathBuilder4, so calls chain to clone, reset,
/// transform, set width, brush, dashes and limit, scale, and add images, glyphs and text.
/// </summary>
internal interface IPathBuilder4 : IServiceHub
{
	IPathBuilder4 Clone();

	IPathBuilder4 Reset();

	IPathBuilder4 Transform(double t, double x, double y, double radius, double angle, double length);

	IPathBuilder4 SetWidth(double value);

	IPathBuilder4 SetBrush(vjn brush);

	IPathBuilder4 AddImage(bry value);

	IPathBuilder4 ScaleBy(double width);

	IPathBuilder4 SetDashes(double[] dashes, double phase);

	IPathBuilder4 AddGlyph(abfd value);

	IPathBuilder4 SetLimit(double value);

	IPathBuilder4 AddText(string text);
}
