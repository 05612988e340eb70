/*
 * Declares a packed value struct, a byte-array holder, and abstract bases whose subclasses wrap
 * streams and load resources, transform ints, create codecs for reference types only, and write
 * headers onto a WebRequest, plus an event handler delegate.
 */
using System.IO;
using System.Net;

internal struct PackedValue
{
    public short ShortPart;
    public sbyte BytePart;
    public bool Flag;
}

internal sealed class ByteHolder
{
    public byte[] Data;
}

internal abstract class ResourceLoaderBase
{
    internal abstract Stream Wrap(Stream stream);
    internal abstract void Load(ResourceContext context);
}

internal abstract class ValueTransformBase
{
    public abstract int Transform(int value);
}

internal abstract class ImageCodecBase
{
    public abstract ValueHolder<T> CreateCodec<T>(CodecSource<T> source) where T : class;
}

internal abstract class RequestHeaderWriter
{
    public abstract void WriteHeaders(WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}

internal delegate void ValueChangedHandler2(object sender, ValueChangedEventArgs2 e);
