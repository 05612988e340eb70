/*
 * Builds the prototype for symbol values. Every method, and the accessor that reads the
 * description, goes through ResolveSymbol. ResolveSymbol accepts a SymbolWrapper directly or takes
 * the symbol from a ReferenceNode2, and throws for any other receiver. ValueOf and the
 * symbol-keyed ToPrimitive both return the resolved symbol itself, while ToStringFunction returns
 * its text.
 */
#nullable disable

///<summary>
/// Prototype members of symbol values.
///</summary>
internal sealed class ScopeAccessors : ProxyBase2
{
    /// <summary>
    /// Published as a writable, configurable constructor property.
    /// </summary>
    private readonly EnvironmentNode constructorFunction;

    internal ScopeAccessors(Context6 engine, ContextState state, EnvironmentNode constructor, ObjectPrototype prototype)
        : base(engine, state)
    {
        Prototype = prototype;
        constructorFunction = constructor;
    }

    protected override void RegisterAccessors()
    {
        var properties = new ArgumentList(5, false);
        // This zero-valued property is configurable but not writable.
        properties[(CachedString)StringDecoder2.GetString(1580726757)] = new ValueDescriptor(CachedNumber.Zero, BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(constructorFunction, BindingFlags2.WritableConfigurable);
        // A getter-only accessor; the description is read through ResolveSymbol each time it is
        // accessed.
        properties[(CachedString)StringDecoder2.GetString(1580670824)] = new LinkedShape(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580670824), GetDescription, 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580888417)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580888417), ToStringFunction, 0, BindingFlags2.Configurable), BindingFlags2.WritableConfigurable);
        properties[(CachedString)StringDecoder2.GetString(1580889037)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580889037), ValueOf, 0, BindingFlags2.Configurable), BindingFlags2.WritableConfigurable);
        SetProperties(properties);

        var symbols = new ExportTable(1);
        // Declared with a length of one, although ToPrimitive never reads its arguments.
        symbols[NameRegistry3.Builtin11] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1579483201), ToPrimitive, 1, BindingFlags2.Configurable), BindingFlags2.Configurable);
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor(new InternedText(StringDecoder2.GetString(1580719029)), BindingFlags2.Configurable);
        SetSymbols(symbols);
    }

    private ScriptValue2 GetDescription(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return ResolveSymbol(thisObject).Description;
    }

    private ScriptValue2 ToStringFunction(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        // Wraps the .NET text of the symbol in a new InternedText.
        return new InternedText(ResolveSymbol(thisObject).ToString());
    }

    private ScriptValue2 ValueOf(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return ResolveSymbol(thisObject);
    }

    private ScriptValue2 ToPrimitive(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return ResolveSymbol(thisObject);
    }

    private SymbolWrapper ResolveSymbol(ScriptValue2 thisObject)
    {
        var symbol = thisObject as SymbolWrapper;
        if (symbol != null)
        {
            return symbol;
        }

        // A ReferenceNode2 receiver is unwrapped so that these methods also work through a
        // reference.
        var reference = thisObject as ReferenceNode2;
        if (reference != null)
        {
            return reference.GetSymbol();
        }

        // Any other receiver is rejected, with no message text.
        ThrowHelper2.ThrowNotAllowed(target, null);
        return null;
    }
}
