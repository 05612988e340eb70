/// <summary>
/// Abstract base whose only member loads and returns a deferred result of searchable items.
/// </summary>
internal abstract class IDeferredLoader
{
    internal abstract IDeferredResult<ISearchable> Load();
}
