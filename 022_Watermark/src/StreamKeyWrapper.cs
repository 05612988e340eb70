/*
 * Wraps a stream together with an int key that is stored XORed with a fixed constant.
 */
using System.IO;

internal sealed class StreamKeyWrapper : StreamWrapperBase
{
    private readonly int key;

    private readonly Stream stream;

    public StreamKeyWrapper(Stream stream, int key)
    {
        this.stream = stream;
        this.key = key ^ -559030707;
    }
}
