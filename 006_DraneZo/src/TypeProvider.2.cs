/// <summary>
/// GetType here returns an IPixelBuffer, not a System.Type.
/// </summary>
internal interface TypeProvider
{
	IPixelBuffer GetType();
}
