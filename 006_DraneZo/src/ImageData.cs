/// <summary>
/// Holds a name, a ScaledBounds and a byte array fixed at construction; the getters return the
/// stored references, so GetBytes returns the array that was passed in.
/// </summary>
internal sealed class ImageData
{
    private readonly string name;
    private readonly ScaledBounds image;
    private readonly byte[] bytes;

    internal ImageData(string anUriReference, ScaledBounds aSize, byte[] anImageData)
    {
        name = anUriReference;
        image = aSize;
        bytes = anImageData;
    }

    internal string GetName()
    {
        return name;
    }

    internal ScaledBounds GetImage()
    {
        return image;
    }

    internal byte[] GetBytes()
    {
        return bytes;
    }
}
