/// <summary>
/// Read-only DOMRectReadOnly binding; DomName maps each C# property to its lowercase script name,
/// so Width4 appears as width.
/// </summary>
[Exposed]
[DomName("DOMRectReadOnly")]
internal interface IDomRectReadOnly {
	// Метаданные: Свойства
	[DomName("x")]
	double X3 { get; }
	[DomName("y")]
	double Y3 { get; }
	[DomName("width")]
	double Width4 { get; }
	[DomName("height")]
	double Height4 { get; }
	[DomName("left")]
	double Left { get; }
	[DomName("top")]
	double Top { get; }
	[DomName("right")]
	double Right { get; }
	[DomName("bottom")]
	double Bottom { get; }
}
