/// <summary>
/// Base for fetchers that return an abal result from a typed item store, limited to reference
/// types.
/// </summary>
internal abstract class ContentFetcher {
    public abstract abal<T> Fetch<T>(IItemStore<T> store) where T : class;
}
