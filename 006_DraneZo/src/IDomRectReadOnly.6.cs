/// <summary>
/// Script-visible read-only rectangle giving its position, its size and its four edge coordinates,
/// each as a double.
/// </summary>
[Export]
[DomName("DOMRectReadOnly")]
internal interface IDomRectReadOnly
{
	[DomName("x")]
	double X2 { get; }
	[DomName("y")]
	double Y3 { get; }
	[DomName("width")]
	double Width2 { get; }
	[DomName("height")]
	double Height2 { get; }
	/// <summary>
	/// Left, top, right and bottom are separate getters, and the interface does not tie them to x,
	/// y, width and height.
	/// </summary>
	[DomName("left")]
	double Left { get; }
	[DomName("top")]
	double Top { get; }
	[DomName("right")]
	double Right { get; }
	[DomName("bottom")]
	double Bottom { get; }
}
