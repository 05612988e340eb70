/// <summary>
/// Holds a font face's name and description, plus a ContentBase and an offset that are set after
/// construction. The size and lock queries read directly from that ContentBase.
/// </summary>
internal sealed class FontFace
{
    private string name;

    private string description;

    private ContentBase info;

    private uint offset;

    internal FontFace(string name, string description)
    {
        this.name = name;
        this.description = description;
    }

    internal string GetName()
    {
        return this.name;
    }

    internal void SetName(string value)
    {
        this.name = value;
    }

    internal string GetDescription()
    {
        return this.description;
    }

    internal void SetDescription(string value)
    {
        this.description = value;
    }

    internal ContentBase GetInfo()
    {
        return this.info;
    }

    internal void SetInfo(ContentBase value)
    {
        this.info = value;
    }

    /// <summary>
    /// Reports the ContentBase's current position as the size. SetInfo must be called first, or
    /// both this method and IsInfoLocked throw NullReferenceException.
    /// </summary>
    internal int GetInfoSize()
    {
        return this.info.GetPosition();
    }

    internal bool IsInfoLocked()
    {
        return this.info.IsClosed();
    }

    internal uint GetOffset()
    {
        return this.offset;
    }

    internal void SetOffset(uint value)
    {
        this.offset = value;
    }
}
