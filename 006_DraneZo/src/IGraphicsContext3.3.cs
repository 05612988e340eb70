/// <summary>
/// Drawing-state contract. It exposes the clip, the transform, start, end and two control points,
/// the current point, fill and stroke attributes and colors, the text matrix and spacing, and the
/// miter limit. Shading, stroke color and dash array can also be set. It draws images (optionally
/// at an index), moves to a point given as coordinates or as a Point2, closes and fills paths, and
/// draws a named annotation within a rectangle with a visibility flag.
/// </summary>
internal interface IGraphicsContext3
{
	abrx GetClip();

	IPdfContainer GetTransform();

	IBounds GetStartPoint();

	IBounds GetEndPoint();

	IBounds GetControlPointA();

	IBounds GetControlPointB();

	IBounds GetCurrentPoint();

	INamedNodeCollection GetForeground();

	IDocumentNode GetAttributes();

	IMeasurable2 GetTextMatrix();

	INamedNodeCollection GetBackground();

	IAttributeCollection GetFillAttributes();

	IPdfArray GetFillColor();

	IMeasurable2 GetCharacterSpacing();

	IStyleSource2 GetShading();

	void SetShading(IStyleSource2 shading);

	IPdfArray GetStrokeColor();

	void SetStrokeColor(IPdfArray color);

	INamedNodeCollection GetBorder();

	IAttributeCollection GetStrokeAttributes();

	INamedNodeCollection GetOutline();

	IMeasurable2 GetTextRise();

	ITextNode GetLineStyle();

	IMeasurable2 GetTextSpacing();

	INamedNodeCollection GetStroke();

	INamedItem GetDashArray();

	void SetDashArray(INamedItem dashArray);

	INamedItem GetMiterLimit();

	INamedNodeCollection GetOverlay();

	IMeasurable2 GetWordSpacing();

	IPdfArray GetTextColor();

	void DrawImage(IGraphicsNode image);

	void DrawImageAt(int index, IGraphicsNode image);

	void MoveTo(double x, double y);

	void MoveToPoint(Point2 point);

	void ClosePath();

	void Fill();

	void DrawAnnotation(INodeBase node, string name, DraneZo.Rectangle rectangle, bool visible);
}
