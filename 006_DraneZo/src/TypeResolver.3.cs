/// <summary>
/// Asks the manager for its ILogSink2 provider and returns it cast to that type.
/// </summary>
internal sealed class TypeResolver
{
    #region static Methods
    public static ILogSink2 ResolveType(IResourceManager manager)
    {
        var sink = (ILogSink2)manager.FindProvider(typeof(ILogSink2));
        return sink;
    }
    #endregion
}
