/// <summary>
/// A single Converter accessor that returns an IImageDataConverter.
/// </summary>
internal interface IStreamProvider2
{
    global::IImageDataConverter Converter();
}
