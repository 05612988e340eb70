/// <summary>
/// A plain field holder for an attachment's file name, MIME type, comment and bytes; it validates
/// nothing.
/// </summary>
internal class Attachment
{
    internal string fileName;
    internal string mimeType;
    internal string comment;
    internal byte[] data;

    public Attachment()
    {
    }
}
