/// <summary>
/// Base class for resolvers that turn plain values into operands through a render context.
/// </summary>
internal abstract class ResolverBase2
{
    /// <summary>
    /// Set only through Initialize(RenderContext2); every Resolve helper reads it, so they must not
    /// run before that call.
    /// </summary>
    private RenderContext2 context;

    public abstract void Initialize();

    internal void Initialize(RenderContext2 context)
    {
        this.context = context;
        // Stored first so the hook and the abstract Initialize it calls by default can already
        // reach the context.
        OnResolverChanged();
    }

    /// <summary>
    /// Gets the context passed on initialization.
    /// </summary>
    internal RenderContext2 GetResolver() => context;

    public virtual string GetTag() => null;

    protected Operand GetEmptyValue() => EmptyValue.eldy;

    protected Operand GetNullValue() => NullSource.bvon;

    /// <summary>
    /// Default reaction to a new context is to rerun the parameterless Initialize; overrides that
    /// skip the base call skip it too.
    /// </summary>
    internal virtual void OnResolverChanged() => Initialize();

    protected RegistryComponent GetConverter(System.Type type) =>
        GetResolver().ResolveService(type);

    /// <summary>
    /// Despite its name, this passes the resolver to RemoveChild on the context.
    /// </summary>
    protected void Register(ResolverBase2 resolver) =>
        GetResolver().RemoveChild(resolver);

    /// <summary>
    /// Gets an operand representing the specified object of the specified type.
    /// </summary>
    protected Operand ConvertValue(object value, System.Type type) =>
        GetResolver().ResolveService(type).GetInstance(value);

    /// <summary>
    /// Gets an operand representing the specified string.
    /// </summary>
    protected Operand ResolveByName(string text) => GetResolver().GetDomImplementation().WrapString(text);

    /// <summary>
    /// Gets an operand representing the specified string, or the empty value for null.
    /// </summary>
    protected Operand ResolveString(string text) =>
        text == null ?
            GetEmptyValue() :
            ResolveByName(text);

    /// <summary>
    /// Gets an operand representing the specified double value.
    /// </summary>
    protected Operand ResolveDouble(double value) =>
        GetResolver().GetTextContent().CreateNumber(value);

    /// <summary>
    /// Gets an operand representing the specified bool value.
    /// </summary>
    protected Operand ResolveBool(bool value) =>
        GetResolver().GetStyleSheet().CreateSession(value);

    /// <summary>
    /// Gets an operand representing the specified object value.
    /// </summary>
    protected Operand ResolveObject(object value) =>
        GetResolver().GetNamespaces().Create(value);

    /// <summary>
    /// Gets an operand representing the specified array of operands.
    /// </summary>
    protected Operand ResolveArray(Operand[] items) =>
        GetResolver().GetCanvas().CreateArrayFrom(items);

    /// <summary>
    /// Gets an operand representing the specified sequence of objects.
    /// </summary>
    protected Operand ResolveEnumerable(System.Collections.Generic.IEnumerable<object> items)
    {
        System.Collections.Generic.List<Operand> operands = new System.Collections.Generic.List<Operand>();
        // A null item throws here, since GetType is called on it; the converter is chosen per
        // item's runtime type, not a shared element type.
        foreach (object item in items)
        {
            operands.Add(ConvertValue(item, item.GetType()));
        }

        // An empty sequence still yields an array operand, built from a zero-length array.
        return GetResolver().GetCanvas().CreateArrayFrom(operands.ToArray());
    }
}
