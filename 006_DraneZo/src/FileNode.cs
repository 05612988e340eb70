internal sealed partial class FileNode : ILinkedNode
{
    /// <summary>
    /// Links to the neighbouring nodes. The setters only store the reference, so the caller must
    /// keep next and previous consistent on both ends.
    /// </summary>
    private ILinkedNode next;

    private ILinkedNode previous;

    private string filePath;

    private FileNode.FileKind kind;

    /// <summary>
    /// Offset and length are stored as given, with no range check against the file.
    /// </summary>
    private int offset;

    private int length;

    public ILinkedNode GetNext()
    {
        return next;
    }

    public void SetNext(ILinkedNode value)
    {
        next = value;
    }

    public ILinkedNode GetPrevious()
    {
        return previous;
    }

    public void SetPrevious(ILinkedNode value)
    {
        previous = value;
    }

    public string FilePath()
    {
        return filePath;
    }

    public void FilePath(string value)
    {
        filePath = value;
    }

    public FileNode.FileKind Kind()
    {
        return kind;
    }

    public void Kind(FileNode.FileKind value)
    {
        kind = value;
    }

    public int Offset()
    {
        return offset;
    }

    public void Offset(int value)
    {
        offset = value;
    }

    public int Length()
    {
        return length;
    }

    public void Length(int value)
    {
        length = value;
    }

    public override string ToString()
    {
        // Shows a fixed prefix followed by only the file-name part of the path, dropping its
        // directories.
        return StringDecoder2.GetString(1580950797) + global::System.IO.Path.GetFileName(FilePath());
    }

    public void Accept(IVisitor8 visitor)
    {
        // Double dispatch: the visitor receives this node through its file-node method.
        visitor.VisitFileNode(this);
    }
}
