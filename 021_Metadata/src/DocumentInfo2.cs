/*
 * Holds a document's offset, title and header behind get and set pairs; the constructor creates a
 * new DocumentHeader, so GetHeader returns a non-null object until SetHeader replaces it.
 */
using System.Xml.Serialization;
internal sealed class DocumentInfo2
{
    private long offset;
    private string title;
    private DocumentHeader header;
    public DocumentInfo2()
    {
        header = new DocumentHeader();
    }
    public long GetOffset()
    {
        return offset;
    }
    public void SetOffset(long value)
    {
        offset = value;
    }
    public string GetTitle()
    {
        return title;
    }
    public void SetTitle(string value)
    {
        title = value;
    }
    public DocumentHeader GetHeader()
    {
        return header;
    }
    /// <summary>
    /// No null check is made, so passing null here makes later GetHeader calls return null.
    /// </summary>
    public void SetHeader(DocumentHeader value)
    {
        header = value;
    }
}
