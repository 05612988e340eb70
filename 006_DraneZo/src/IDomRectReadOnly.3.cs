/// <summary>
/// Read-only rectangle exposed to script as DOMRectReadOnly: x, y, width and height, plus left,
/// top, right and bottom edges. C# members such as X2 and Width3 appear under their DomName values.
/// </summary>
[Exposed]
[DomName("DOMRectReadOnly")]
internal interface IDomRectReadOnly
{
	[DomName("x")]
	double X2
	{
		get;
	}

	[DomName("y")]
	double Y2
	{
		get;
	}

	[DomName("width")]
	double Width3
	{
		get;
	}

	[DomName("height")]
	double Height3
	{
		get;
	}

	[DomName("left")]
	double Left
	{
		get;
	}

	[DomName("top")]
	double Top
	{
		get;
	}

	[DomName("right")]
	double Right
	{
		get;
	}

	[DomName("bottom")]
	double Bottom
	{
		get;
	}
}
