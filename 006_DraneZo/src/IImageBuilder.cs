/// <summary>
/// Adds an image from its size, color data, bits per component and raw bytes.
/// </summary>
internal interface IImageBuilder : IDocumentBuilder
{
    IImageBuilder WithImage(int width, int height, IMathOps colorData, int bitsPerComponent, byte[] data);
}
