/*
 * Cloneable, disposable text render box exposing pen, settings, element, style, dirty flag,
 * graphics context, canvas, start and end points, and bounds with or without margins, rendered and
 * layout.
 */
#pragma warning disable 1591
internal interface ITextRenderer2 : IDisposableSource, System.IDisposable, IRenderBox
{
	ITextRenderer2 Clone();
	DocumentNode2 GetPen();
	IStyleComputer GetTextSettings();
	ContainerElement GetElement();
	ICssStyleDeclaration2 GetStyle();
	bool IsDirty();
	void SetDirty(bool dirty);
	IGraphicsContext5 GetGraphicsContext();
	BoxSpacing GetStartPoint();
	BoxSpacing GetEndPoint();
	IGraphicsCanvas GetCanvas();
	System.Drawing.RectangleF GetBounds(bool includeMargins);
	System.Drawing.RectangleF GetRenderedBounds();
	System.Drawing.RectangleF GetLayoutBounds();
	/// <summary>
	/// TryLoadResource follows the try pattern, returning bytes and a measurement through out
	/// parameters, and takes a cancellation token.
	/// </summary>
	bool TryLoadResource(Url url, BoxEdges edges, out byte[] data, out FontMeasurement measurement, System.Threading.CancellationToken cancellationToken);
	bool IsReady();
	void SetEnabled(bool enabled);
}
