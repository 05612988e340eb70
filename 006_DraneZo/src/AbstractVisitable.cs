/// <summary>
/// Abstract element that accepts a LinePen and whose Clone returns another AbstractVisitable.
/// </summary>
internal abstract class AbstractVisitable
{
    public abstract void Accept(LinePen pen);
    public abstract AbstractVisitable Clone();
}
