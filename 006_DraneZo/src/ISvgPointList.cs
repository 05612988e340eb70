/// <summary>
/// Exposes two read-only properties, both of type mi, under the CssNames points and animatedPoints.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface ISvgPointList
{
	[CssName("points")]
	mi Points
	{
		get;
	}

	[CssName("animatedPoints")]
	mi AnimatedPoints
	{
		get;
	}
}
