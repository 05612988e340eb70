/// <summary>
/// Abstract content source. Subclasses supply the stream, length, readability and text form, while
/// this base keeps a closed flag that starts false and a position taken from the constructor
/// argument.
/// </summary>
internal abstract class ContentBase
{
    public static readonly int DefaultSize;

    private bool closed = false;
    private int position = 0;

    [BoolFlag(true)]
    public abstract System.IO.Stream OpenStream();

    public abstract int GetLength();

    public abstract bool IsReadable();

    public abstract override string ToString();

    public ContentBase(int sortId)
    {
        position = sortId;
    }

    public bool IsClosed()
    {
        return closed;
    }

    public void SetClosed(bool isShared)
    {
        closed = isShared;
    }

    public int GetPosition()
    {
        return position;
    }
}
