/// <summary>
/// Holds a fixed position record for a node: line, column, byte offset, UTF-16 offset, the related
/// node and a URI. It is set once through the constructor and read through getter-only properties.
/// Each property carries a Tag attribute whose string matches the property name with a lowercase
/// first letter, and the class itself is tagged "DOMLocator". No value can change after
/// construction, so one instance can be passed around freely.
/// </summary>
[Scriptable]
[Tag("DOMLocator")]
internal sealed class DomLocator
{
    private long lineNumber;

    private long columnNumber;

    private long byteOffset;

    private long utf16Offset;

    private Node4 relatedNode;

    private string uri;

    /// <summary>
    /// Stores each argument unchanged. There is no range or null check, so a null relatedNode or
    /// uri is simply kept.
    /// </summary>
    public DomLocator(long lineNumber, long columnNumber, long byteOffset, long utf16Offset, Node4 relatedNode, string uri)
    {
        this.lineNumber = lineNumber;
        this.columnNumber = columnNumber;
        this.byteOffset = byteOffset;
        this.utf16Offset = utf16Offset;
        this.relatedNode = relatedNode;
        this.uri = uri;
    }

    [Tag("lineNumber")]
    internal long LineNumber
    {
        get
        {
            return lineNumber;
        }
    }

    [Tag("columnNumber")]
    internal long ColumnNumber
    {
        get
        {
            return columnNumber;
        }
    }

    [Tag("byteOffset")]
    internal long ByteOffset
    {
        get
        {
            return byteOffset;
        }
    }

    [Tag("utf16Offset")]
    internal long Utf16Offset
    {
        get
        {
            return utf16Offset;
        }
    }

    [Tag("relatedNode")]
    internal Node4 RelatedNode
    {
        get
        {
            return relatedNode;
        }
    }

    [Tag("uri")]
    internal string Uri
    {
        get
        {
            return uri;
        }
    }
}
