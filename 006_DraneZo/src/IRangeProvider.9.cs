/// <summary>
/// Contract that returns a pixel buffer for a range.
/// </summary>
internal interface IRangeProvider
{
	IPixelBuffer GetRange();
}
