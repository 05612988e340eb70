/*
 * Mutable DOMRect that extends the read-only rectangle with settable x, y, width and height.
 */
using System.Security.Permissions;

[ElementMarker]
[DomName("DOMRect")]
internal interface IDomRect : IDomRectReadOnly
{
	[DomName("x")]
	double X { get; set; }

	[DomName("y")]
	double Y { get; set; }

	[DomName("width")]
	double Width { get; set; }

	[DomName("height")]
	double Height { get; set; }
}
