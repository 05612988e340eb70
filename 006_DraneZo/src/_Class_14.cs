/*
 * Supplies a name looked up from a string table by a fixed key, and holds a stream so it can be
 * handed back through ITaskSource.
 */
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class NameLookup : NameProviderBase
{
    protected override string GetName()
    {
        return StringTable.cpps(-1036657753);
    }
}

internal sealed class StreamWrapper : ITaskSource
{
    private Stream stream;

    public StreamWrapper(Stream stream)
    {
        this.stream = stream;
    }

    [SpecialName]
    public Token2 DefaultToken()
    {
        // Yields Token2's default value, which does not depend on the held stream.
        return default(Token2);
    }

    public Stream GetStream()
    {
        Stream result = stream;
        return result;
    }
}
