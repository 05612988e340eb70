/*
 * Pairs an entry name with a content stream as an ArchiveEntry2; both are fixed at construction
 * and returned as they were given.
 */
using System.IO;

internal sealed class NamedStream : ArchiveEntry2
{
    private readonly string name;

    private readonly Stream content;

    public NamedStream(string name, Stream content)
    {
        this.name = name;
        this.content = content;
    }

    public string GetName()
    {
        return name;
    }

    public Stream GetContent()
    {
        return content;
    }
}
