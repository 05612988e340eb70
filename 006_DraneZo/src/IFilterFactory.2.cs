/// <summary>
/// Builds an image descriptor from a stream source.
/// </summary>
internal interface IFilterFactory
{
    IImageDescriptor Create(StreamSource source);
}
