/*
 * A virtual file whose Open returns the constructor's stream, the same instance on every call.
 */
using System.IO;
using System.Web.Hosting;

internal sealed class InMemoryFile : VirtualFile
{
    private readonly Stream stream;

    public InMemoryFile(string virtualPath, Stream stream)
        : base(virtualPath)
    {
        this.stream = stream;
    }

    public override Stream Open()
    {
        return stream;
    }
}
