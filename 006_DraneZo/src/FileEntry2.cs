/// <summary>
/// A mutable record of a file's size, name and metadata. The metadata starts as a new FileMetadata
/// instance rather than null, but SetMetadata may replace it with any value.
/// </summary>
internal sealed class FileEntry2
{
    private long size;

    private string name;

    private FileMetadata metadata;

    public FileEntry2()
    {
        metadata = new FileMetadata();
    }

    public long GetSize()
    {
        return size;
    }

    public void SetSize(long value)
    {
        size = value;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public FileMetadata GetMetadata()
    {
        return metadata;
    }

    public void SetMetadata(FileMetadata value)
    {
        metadata = value;
    }
}
