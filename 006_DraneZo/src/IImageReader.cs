/// <summary>
/// Reads a rectangle of pixels into an int buffer, given stride, bits per component and component
/// count. It returns four values through out parameters, as either floats or ints depending on the
/// overload.
/// </summary>
internal interface IImageReader
{
	int ReadCount();
	void ReadPixels(int x, int y, int width, int height, int stride, int bitsPerComponent, int components, int[] buffer, out float first, out float second, out float third, out float fourth);
	void ReadPixels(int x, int y, int width, int height, int stride, int bitsPerComponent, int components, int[] buffer, out int first, out int second, out int third, out int fourth);
}
