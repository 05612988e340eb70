/// <summary>
/// An option holder that combines a string-keyed value dictionary with five typed slots. The
/// ReleaseScope and ResourceCache5 slots are plain fields. The ResourceRegistry, SelectionBatch and
/// ImageDownscaler slots are created on first read and reused afterwards, so repeated calls return
/// the same object.
/// </summary>
internal sealed class PropertyBag3 : IOptionHolder
{
    private DefaultValueDictionary<string, object> values = new DefaultValueDictionary<string, object>();

    private ReleaseScope releaseScope;

    private ResourceCache5 layoutCache;

    private ResourceRegistry resourceRegistry;

    private SelectionBatch selectionBatch;

    private ImageDownscaler imageDownscaler;

    public PropertyBag3()
    {
    }

    public object this[string key]
    {
        get
        {
            return values[key];
        }
        set
        {
            values[key] = value;
        }
    }

    /// <summary>
    /// This slot and the ResourceCache5 slot have no fallback. They return null until their setter
    /// runs.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public ReleaseScope GetTarget()
    {
        return releaseScope;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public void SetTarget(ReleaseScope value)
    {
        releaseScope = value;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public ResourceCache5 GetLayout()
    {
        return layoutCache;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public void SetLayout(ResourceCache5 value)
    {
        layoutCache = value;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public ResourceRegistry GetResources()
    {
        // A registry is created only when none is held yet. No setter exists, so the instance made
        // on the first read stays for the life of the holder.
        if (resourceRegistry == null)
        {
            resourceRegistry = ResourceRegistry.CreateNew();
        }
        return resourceRegistry;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public SelectionBatch GetSettings()
    {
        if (selectionBatch == null)
        {
            selectionBatch = new SelectionBatch();
        }
        return selectionBatch;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public ImageDownscaler GetBounds()
    {
        if (imageDownscaler == null)
        {
            imageDownscaler = ImageDownscaler.Create();
        }
        return imageDownscaler;
    }
}
