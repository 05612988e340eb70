/// <summary>
/// Abstract source of a primary and a secondary resource entry.
/// </summary>
internal abstract class ResourceProvider
{
    public abstract ResourceEntry GetPrimary();
    public abstract ResourceEntry GetSecondary();
}
