/// <summary>
/// Abstract base for collection items: subclasses supply an element name and a ParentContext, the
/// base stores a level, and IsHidden always returns false.
/// </summary>
abstract class CollectionItem
{
    private int level;

    internal abstract ParentContext __n7cadf520b0df4afbf2bf68dd();

    internal abstract string GetElementName();

    protected CollectionItem()
    {
    }

    public int GetLevel()
    {
        return this.level;
    }

    public void SetLevel(int value)
    {
        this.level = value;
    }

    internal bool IsHidden()
    {
        return false;
    }
}
