/*
 * Wraps an array of byte arrays behind IFeatureFlags. GetValue returns that same array and
 * IsDefault reports true. The other flags are false, and GetName and OpenStream return null.
 */
using System.IO;

internal sealed class ByteChunkSource : IFeatureFlags
{
    private byte[][] chunks;

    internal ByteChunkSource(byte[][] chunks) => this.chunks = chunks;

    public bool IsEnabled() => false;

    public bool IsSupported() => false;

    public bool IsReadOnly() => false;

    public bool IsDefault() => true;

    public object GetValue() => this.chunks;

    public string GetName() => null;

    public Stream OpenStream() => null;
}
