/// <summary>
/// Sets up an object whose Context2 is the given FunctionPrototype. When its properties are
/// defined, it gets one non-enumerable constructor property that holds the supplied
/// OperationInvoker, and one configurable symbol entry, under NameRegistry3.Builtin12, that holds a
/// decoded string.
/// </summary>
internal sealed class EvwgOptionsBuilder : ProxyBase2
{
    private readonly OperationInvoker StyleSource;

    public EvwgOptionsBuilder(Context6 host, ContextState state, OperationInvoker source, FunctionPrototype prototype) : base(host, state)
    {
        StyleSource = source;
        Context2 = prototype;
    }

    protected override void DefineInitialProperties()
    {
        var tmp = new ArgumentList(1, false);
        tmp[WellKnownKeys.Constructor] = new ValueDescriptor(StyleSource, BindingFlags2.NonEnumerable);
        SetProperties(tmp);

        var tmpMeta = new ExportTable(1);
        tmpMeta[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579498042), BindingFlags2.Configurable);

        SetSymbols(tmpMeta);
    }
}
