using System.IO;

using Aspose;

internal abstract class DirectoryResolver
{
    public abstract DirectoryInfo ResolveDirectory(string path);

    public abstract bool DirectoryExists(string path);

    protected DirectoryResolver()
    {
    }
}
