/// <summary>
/// Reads one pixel's channels at (x, y) from packed int data, using bit depth, component count and
/// offset; overloads yield float or int channels.
/// </summary>
internal interface IPixelConverter
{
    int GetStride();

    void Unpack(int x, int y, int width, int height, int bitsPerComponent, int components, int offset, int[] data, out float red, out float green, out float blue, out float alpha);

    void Unpack(int x, int y, int width, int height, int bitsPerComponent, int components, int offset, int[] data, out int red, out int green, out int blue, out int alpha);
}
