/// <summary>
/// Holds a typed-array prototype, an initializer and an element kind. PopulateParameters passes
/// fkmv a two-entry list: the kind's byte size as a number with AllForbidden flags, and the
/// initializer with NonEnumerable flags.
/// </summary>
internal sealed class ConfigurationBinder : ProxyBase2
{
    private readonly TensorInitializer initializer;

    private readonly TypedArrayKind kind;

    internal ConfigurationBinder(Context6 context, TypedArrayPrototype prototype, TensorInitializer initializer, TypedArrayKind kind)
        : base(context, context.fiuc())
    {
        fkmh = prototype;
        this.initializer = initializer;
        this.kind = kind;
    }

    protected override void PopulateParameters()
    {
        ArgumentList arguments = new ArgumentList(2, false);
        arguments[(CachedString)StringDecoder2.GetString(1579512727)] = new ValueDescriptor(CachedNumber.Create(TypedArrayExtensions.GetByteSize(kind)), BindingFlags2.AllForbidden);
        arguments[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(initializer, BindingFlags2.NonEnumerable);
        fkmv(arguments);
    }
}
