using System.IO;

internal abstract class FileSource2 : FileSourceBase
{
    protected FileSource2()
    {
    }

    public static implicit operator FileSource2(FileInfo file)
    {
        return new FileSource(file);
    }
}
