/// <summary>
/// Decodes raw image bytes of a given width, height and bits per component, returning a decoder.
/// </summary>
internal interface IImageDecoder : IDocumentBuilder
{
	IImageDecoder Decode(int width, int height, IImageSource3 source, int bitsPerComponent, byte[] data);
}
