/// <summary>
/// A read-only rectangle under DOM names: x, y, width and height, plus the left, top, right and
/// bottom edges, all doubles.
/// </summary>
[ComVisible]
[CssName("DOMRectReadOnly")]
internal interface IDOMRectReadOnly
{
	[CssName("x")]
	double X3 { get; }

	[CssName("y")]
	double Y3 { get; }

	[CssName("width")]
	double Width3 { get; }

	[CssName("height")]
	double Height3 { get; }

	[CssName("left")]
	double Left { get; }

	[CssName("top")]
	double Top { get; }

	[CssName("right")]
	double Right { get; }

	[CssName("bottom")]
	double Bottom { get; }
}
