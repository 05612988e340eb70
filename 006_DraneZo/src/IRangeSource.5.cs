/// <summary>
/// Returns an IImageDecoder from a method named GetSpan.
/// </summary>
internal interface IRangeSource
{
	IImageDecoder GetSpan();
}
