/*
 * Builds a constructor function and its ScopePrototype, linking each to the other. The constructor
 * must call SetGlobal before it reads GetGlobal for the non-writable prototype property.
 * RegisterGlobals then adds one symbol-keyed accessor whose getter is GetSpecies.
 */
#nullable disable

///<summary>
/// A constructor function whose species getter returns the receiver.
///</summary>
internal sealed class GlobalScope : FunctionBase2
{
    private static readonly InternedText functionName;

    private ScopePrototype global;

    internal GlobalScope(Context6 engine, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype)
        : base(engine, state, functionName)
    {
        Prototype = functionPrototype;
        // The new prototype is given this constructor, so the two objects refer to each other.
        SetGlobal(new ScopePrototype(engine, state, this, objectPrototype));
        // The function reports a length of zero.
        LengthProperty = new ValueDescriptor((ScriptValue2)0, BindingFlags2.Configurable);
        PrototypeProperty = new ValueDescriptor(GetGlobal(), BindingFlags2.AllForbidden);
    }

    static GlobalScope()
    {
        functionName = new InternedText(StringDecoder2.GetString(1580837314));
    }

    internal ScopePrototype GetGlobal()
    {
        return global;
    }

    internal void SetGlobal(ScopePrototype value)
    {
        global = value;
    }

    protected override void RegisterGlobals()
    {
        var symbols = new ExportTable(1);
        // This is a getter-only accessor, because the second slot is undefined.
        symbols[NameRegistry3.Builtin09] = new LinkedShape(new CallbackFunction(Engine, StringDecoder2.GetString(1579498648), GetSpecies, 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        SetSymbols(symbols);
    }

    private static ScriptValue2 GetSpecies(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return thisObject;
    }
}
