/// <summary>
/// Abstract factory whose only member builds an IImageSource2 from a DomElement.
/// </summary>
internal abstract class ImageSourceFactory
{
    internal abstract IImageSource2 CreateImageSource(DomElement p0);

}
