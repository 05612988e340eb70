/// <summary>
/// Exposes read-only animated x, y, width, height and result attributes, each mapped by CssName to
/// its lowercase script name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("SVGFilterPrimitiveStandardAttributes")]
[JsAccess(JsExposureKind.Public)]
internal interface ISvgFilterPrimitiveAttributes
{
	[CssName("x")]
	AnimatedLength X2
	{
		get;
	}

	[CssName("y")]
	AnimatedLength Y2
	{
		get;
	}

	[CssName("width")]
	AnimatedLength Width2
	{
		get;
	}

	[CssName("height")]
	AnimatedLength Height2
	{
		get;
	}

	[CssName("result")]
	AnimatedString Result2
	{
		get;
	}
}
