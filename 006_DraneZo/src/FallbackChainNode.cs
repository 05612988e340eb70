/// <summary>
/// Node that holds a source together with its replacement font.
/// </summary>
internal class FallbackChainNode
{
    #region Private Fields

    /// <summary>
    /// This is the key whose GetSource result both CreateNode overloads return.
    /// </summary>
    private ResourceKey5 source;
    private ComponentRegistry3 resources;
    /// <summary>
    /// The constructor does not set this field, so it stays null until SetParent is called.
    /// </summary>
    private FallbackChainNode parent;
    private OpenTypeFont font;

    #endregion

    #region Constructor

    /// <summary>
    /// Stores the three arguments as given; the replacement font and the resources are read back
    /// through GetFont and GetResources.
    /// </summary>
    public FallbackChainNode(ResourceKey5 content, OpenTypeFont replacement, ComponentRegistry3 state)
    {
        source = content;
        resources = state;
        font = replacement;
    }

    #endregion

    #region Public Methods

    public virtual StreamSource2 CreateNode()
    {
        return source.GetSource();
    }

    /// <summary>
    /// Returns the same source as CreateNode; subclasses may override either method.
    /// </summary>
    public virtual StreamSource2 CreateNodeAt(int numberOfCharacters)
    {
        return source.GetSource();
    }

    /// <summary>
    /// Gets associated resources.
    /// </summary>
    public ComponentRegistry3 GetResources()
    {
        return resources;
    }

    /// <summary>
    /// Gets associated replacement.
    /// </summary>
    public OpenTypeFont GetFont()
    {
        return font;
    }

    #endregion

    #region Internal Properties

    internal FallbackChainNode GetParent()
    {
        return parent;
    }
    internal void SetParent(FallbackChainNode value)
    {
        parent = value;
    }

    /// <summary>
    /// Gets associated raw content.
    /// </summary>
    internal ResourceKey5 GetSource()
    {
        return source;
    }

    #endregion

    #region Public Virtual Methods

    /// <summary>
    /// Returns default(gsj) unless a subclass overrides it.
    /// </summary>
    public virtual gsj GetEmptyValue()
    {
        return default(gsj);
    }

    #endregion
}
