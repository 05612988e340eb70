/// <summary>
/// Abstract predicate that decides whether a file reference is accepted.
/// </summary>
internal abstract class ItemFilter
{
    public abstract bool Accept(FileReference file);
}
