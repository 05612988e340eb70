/// <summary>
/// Holds named options through a string indexer named Option. It also has a settable target and
/// layout, plus read-only settings, bounds and registry.
/// </summary>
internal interface IOptionHolder
{
    [System.Runtime.CompilerServices.IndexerName("Option")]
    object this[string name]
    {
        get;
        set;
    }

    ReleaseScope GetTarget();

    void SetTarget(ReleaseScope target);

    SelectionBatch GetSettings();

    ImageDownscaler GetBounds();

    ResourceCache5 GetLayout();

    void SetLayout(ResourceCache5 layout);

    ResourceRegistry GetRegistry();
}
