/// <summary>
/// Abstract base requiring title, description and keyword strings and an emptiness check from
/// subclasses.
/// </summary>
internal abstract class ContentBase
{
    public abstract string GetTitle();

    public abstract string GetDescription();

    public abstract string GetKeywords();

    public abstract bool IsEmpty();
}
