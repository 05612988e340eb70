/// <summary>
/// Exposes the drawing state of a PDF canvas together with a few drawing calls. Getters cover the
/// clip path, current path, fill and stroke colors, line width, transforms, resources, font, text
/// matrix, content streams, images, XObjects and annotations. The dictionary, object and fill
/// pattern also have setters. Drawing goes through DrawPath with or without an integer mode, MoveTo
/// by coordinates or by point, ClosePath and Stroke. DrawText writes into a rectangle with optional
/// clipping.
/// </summary>
internal interface IPdfCanvas
{
	IDateTimeValue GetCurrentState();
	INodeList2 GetClipPath();
	IMetricSeries GetPath();
	IMetricSeries GetFillColor();
	IMetricSeries GetStrokeColor();
	IMetricSeries GetLineWidth();
	IMetricSeries GetTransform();
	INameValueMap GetResources();
	INode2 GetFont();
	INumberValue GetTextMatrix();
	INameValueMap GetContentStream();
	IPdfStreamMap GetImageCollection();
	IItemCollection2 GetOperators();
	INumberValue GetMatrix();
	IScope GetDictionary();
	void SetDictionary(IScope dictionary);
	IItemCollection2 GetObject();
	void SetObject(IItemCollection2 value);
	INameValueMap GetStream();
	IPdfStreamMap GetImages();
	INameValueMap GetContents();
	INumberValue GetTransformMatrix();
	IPdfAction GetAnnotations();
	INumberValue GetRotation();
	INameValueMap GetPageContents();
	INamedValue GetFillPattern();
	void SetFillPattern(INamedValue pattern);
	INamedValue GetStrokePattern();
	INameValueMap GetFormXObject();
	INumberValue GetFormMatrix();
	IItemCollection2 GetXObject();
	void DrawPath(IFontInfo2 path);
	void DrawPath(int mode, IFontInfo2 path);
	void MoveTo(double x, double y);
	void MoveTo(PathPoint point);
	void ClosePath();
	void Stroke();
	void DrawText(IDocumentContext context, string text, DraneZo.Rectangle rect, bool clip);
}
