/*
 * Turns byte arrays into IFontMetrics through a DocumentLoader7 that each decoder creates for
 * itself. The raw overloads pass bytes straight to that loader, while TryLoad first runs the input
 * through mbn.dpat with the provider and then loads the second stream's bytes.
 */
using System.IO;

internal sealed class ByteStreamDecoder : IDecoder
{
    private readonly ResourceProvider3 provider;

    private readonly DocumentLoader7 loader;

    public ByteStreamDecoder(ResourceProvider3 provider)
    {
        this.provider = provider;
        loader = new DocumentLoader7();
    }

    public bool TryLoadRaw(byte[] data, out IFontMetrics result)
    {
        return loader.TryLoadBytes(data, out result);
    }

    public bool TryLoadRaw(byte[] data, string filePath, out IFontMetrics result)
    {
        return loader.TryLoadBytesNamed(data, filePath, out result);
    }

    public bool TryLoad(byte[] data, out IFontMetrics result)
    {
        using MemoryStream memoryStream = new MemoryStream(data);
        using MemoryStream memoryStream2 = new MemoryStream();
        // mbn.dpat gets the provider, the input stream and an empty output stream. The output
        // bytes are loaded only when it returns true, and result is null otherwise.
        if (mbn.dpat(provider, memoryStream, memoryStream2))
        {
            return TryLoadRaw(memoryStream2.ToArray(), out result);
        }
        result = null;
        return false;
    }
}
