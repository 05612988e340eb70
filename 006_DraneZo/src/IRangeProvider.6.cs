/// <summary>
/// Returns a graphics canvas for the range bounded by two ints.
/// </summary>
[JsAccess(JsExposureKind.Internal)]
internal interface IRangeProvider
{
	IGraphicsCanvas2 GetRange(int A_0, int A_1);
}
