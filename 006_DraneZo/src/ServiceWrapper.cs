/// <summary>
/// An image decoder that only stores the page renderer it was built with and returns it from Owner.
/// </summary>
internal sealed class ServiceWrapper : SoftMaskImage, IImageDecoder
{
    private IPdfPageRenderer owner;
    public ServiceWrapper(IPdfPageRenderer renderer)
    {
        owner = renderer;
    }
    public IPdfPageRenderer Owner()
    {
        return owner;
    }
}
