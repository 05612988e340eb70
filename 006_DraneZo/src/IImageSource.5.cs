/// <summary>
/// Returns the image data object for a source.
/// </summary>
internal interface IImageSource
{
    IMathOps GetImageData();
}
