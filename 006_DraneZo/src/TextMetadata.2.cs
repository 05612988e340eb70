/// <summary>
/// Abstract descriptor that reports a category, description, scope and enabled flag.
/// </summary>
internal abstract class TextMetadata
{
    public abstract string GetCategory();
    public abstract string GetDescription();
    public abstract string GetScope();
    public abstract bool IsEnabled();
}
