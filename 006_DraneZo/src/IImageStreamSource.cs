/// <summary>
/// Graphics factory that adds an image from its size, data, stride and pixel bytes.
/// </summary>
internal interface IImageStreamSource : IGraphicsFactory
{
	IImageStreamSource AddImage(int width, int height, IImageData data, int stride, byte[] pixels);
}
