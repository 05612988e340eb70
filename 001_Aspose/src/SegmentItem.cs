/// <summary>
/// Base for items that resolve a name; IsDynamic defaults to false.
/// </summary>
internal abstract class SegmentItem
{
    protected SegmentItem()
    {
    }

    internal virtual bool IsDynamic()
    {
        return false;
    }

    internal abstract string ResolveName(string name);
}
