/// <summary>
/// Document builder that also accepts a raw image buffer together with its width, height, bitmap
/// data and bits per component.
/// </summary>
internal interface IImageBuilder : IDocumentBuilder2
{
    IImageBuilder WithBuffer(int width, int height, IBitmapData data, int bitsPerComponent, byte[] buffer);
}
