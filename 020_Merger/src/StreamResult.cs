using System.IO;

#pragma warning disable
internal sealed class StreamResult
{
    private Stream stream;

    private FileFormat2 format;

    private int pageCount;

    public StreamResult(Stream stream, FileFormat2 format)
    {
        SetStream(stream);
        SetFormat(format);
    }

    public Stream GetStream()
    {
        return stream;
    }

    public void SetStream(Stream value)
    {
        stream = value;
    }

    public FileFormat2 GetFormat()
    {
        return format;
    }

    public void SetFormat(FileFormat2 value)
    {
        format = value;
    }

    internal int GetPageCount()
    {
        return pageCount;
    }

    internal void SetPageCount(int value)
    {
        pageCount = value;
    }
}
