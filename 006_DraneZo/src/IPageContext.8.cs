/// <summary>
/// Disposable, cloneable page context exposing its query, window style, element, style, canvas, two
/// targets, graphics and three kinds of bounds, along with visible and active flags that can each
/// be read and set.
/// </summary>
[Attribute2((IAttributeValue2)2)]
internal interface IPageContext : IQueryScope, System.IDisposable, aqs
{
	IPageContext Clone();

	ElementQuery GetQuery();

	IWindowStyle GetWindowStyle();

	ElementNode GetElement();

	ICssStyleDeclaration GetStyle();

	bool IsVisible();

	void SetVisible(bool visible);

	ICanvasContext2 GetCanvas();

	evz GetFirstTarget();

	evz GetSecondTarget();

	IGraphicsContext GetGraphics();

	/// <summary>
	/// includeBorders is passed in to choose which rectangle comes back.
	/// </summary>
	System.Drawing.RectangleF GetBounds(bool includeBorders);

	System.Drawing.RectangleF GetClientBounds();

	System.Drawing.RectangleF GetViewBounds();

	/// <summary>
	/// Follows the Try pattern: returns a bool and hands back rendered bytes and a PenStyle through
	/// out parameters; it also accepts a CancellationToken.
	/// </summary>
	bool TryRender(INodeMatcher2 matcher, omp options, out byte[] data, out PenStyle style, System.Threading.CancellationToken cancellationToken);

	bool IsActive();

	void SetActive(bool active);
}
