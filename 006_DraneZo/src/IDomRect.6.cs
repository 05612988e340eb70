/// <summary>
///     Bounding Box
/// </summary>
[InteropMarker, DomProperty("DOMRect")]
internal interface IDomRect : IDomRectReadOnly
{
	/// <summary>
	/// x, y, width and height map to their DOM names through DomProperty, and each has a setter.
	/// </summary>
	[DomProperty("x")]
	double X { get; set;
	}
	[DomProperty("y")]
	double Y { get; set; }
	[DomProperty("width")]
	double Width { get; set; }
	[DomProperty("height")]
	double Height { get; set; }
}
