/// <summary>
/// Holds four components, each created on first access through its getter. GetStoreItem asks the
/// store for the context's last child, and GetPlan asks the cache to resolve the context.
/// </summary>
internal sealed class ServiceLocator7
{
    private IndexHolder options;
    private IndexedResolver cache;
    private ContextHolder5 registry;
    private ElementCounter store;
    internal IRenderSource GetStoreItem(RenderContext6 a)
    {
        ElementCounter d = GetStore();
        IRenderSource g = d.GetLastChild(a);
        return g;
    }
    internal EvaluatorBase GetPlan(RenderContext6 a)
    {
        IndexedResolver d = GetCache();
        EvaluatorBase g = d.Resolve(a);
        return g;
    }
    public IndexHolder GetOptions()
    {
        if (options == null)
        {
            options = new IndexHolder();
        }
        return options;
    }
    /// <summary>
    /// Setters replace the held component, and setting null makes the next getter call create a new
    /// one.
    /// </summary>
    public void SetOptions(IndexHolder a)
    {
        options = a;
    }
    public IndexedResolver GetCache()
    {
        if (cache == null)
        {
            cache = new IndexedResolver();
        }
        return cache;
    }
    public void SetCache(IndexedResolver a)
    {
        cache = a;
    }
    public ContextHolder5 GetRegistry()
    {
        if (registry == null)
        {
            registry = new ContextHolder5();
        }
        return registry;
    }
    public void SetRegistry(ContextHolder5 a)
    {
        registry = a;
    }
    public ElementCounter GetStore()
    {
        if (store == null)
        {
            store = new ElementCounter();
        }
        return store;
    }
    public void SetStore(ElementCounter a)
    {
        store = a;
    }
}
