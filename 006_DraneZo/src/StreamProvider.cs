/*
 * Adapts a ColorValue4 to IResourceStreamProvider, opening paths with the base URI from its
 * owner's context and delegating availability checks.
 */
using System.IO;

internal sealed class StreamProvider : IResourceStreamProvider
{
    private ColorValue4 source;

    public StreamProvider(ColorValue4 source)
    {
        this.source = source;
    }

    public Stream OpenStream(string path)
    {
        return source.OpenStream(path, source.GetOwner().GetContext().GetBaseUri());
    }

    public bool IsAvailable()
    {
        return source.IsAvailable();
    }
}
