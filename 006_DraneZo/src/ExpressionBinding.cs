internal sealed partial class ExpressionBinding : ProxyBase2
{
    /// <summary>
    /// The realm is kept so BuildDescriptors can later expose it as a property value.
    /// </summary>
    internal ExpressionBinding(Context6 engine, ContextState state, ScriptRealm realm, ObjectPrototype prototype) : base(engine, state)
    {
        this.Prototype = prototype;
        this.realm = realm;
    }

    protected override void BuildDescriptors()
    {
        // Four string-keyed entries are added below: a numeric zero, the realm, and two native
        // callbacks.
        ArgumentList properties = new ArgumentList(5, false);
        properties[(CachedString)StringDecoder2.GetString(1580726757)] = new ValueDescriptor((ScriptValue2)0, BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor((ScriptValue2)this.realm, BindingFlags2.NonEnumerable | BindingFlags2.EnumerableSet);
        // Wraps EvaluateSource as a callable with a declared length of one, registered under the
        // same key it is named by.
        properties[(CachedString)StringDecoder2.GetString(1580435324)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.GetEngine(), StringDecoder2.GetString(1580435324), new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.EvaluateSource), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        // Wraps ImportValue as a callable with a declared length of two.
        properties[(CachedString)StringDecoder2.GetString(1579510315)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.GetEngine(), StringDecoder2.GetString(1579510315), new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.ImportValue), 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        this.SetProperties(properties);
        ExportTable symbols = new ExportTable(1);
        // A single symbol-keyed entry holds a fixed string, built with three explicit flag values
        // rather than a BindingFlags2 combination.
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485599), new bool?(false), new bool?(false), new bool?(true));
        this.SetSymbols(symbols);
    }

    /// <summary>
    /// The receiver must be a ScriptContext and the first argument a string; the string is compiled
    /// in that context against target, and the compiled result is returned.
    /// </summary>
    private ScriptValue2 EvaluateSource(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        ScriptContext context = this.ToScriptContext(thisObject);
        ScriptValue2 source = MfnArrayExtensions.ElementAt(arguments, 0);
        if (!BigNumberHelper.IsString(source))
        {
            // The message appends the offending value, and the null-conditional keeps a null
            // argument from failing while the message is built.
            ThrowHelper2.ThrowNotAllowed(this.target, string.Concat(StringDecoder2.GetString(1579510325), source?.ToString()));
        }
        return context.CompileScript(BigNumberHelper.AsString(source), this.target);
    }

    /// <summary>
    /// Checks run in a fixed order: the receiver first, then the specifier, then the export name;
    /// the first failure throws, and the later checks are not reached.
    /// </summary>
    private ScriptValue2 ImportValue(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        ScriptValue2 specifier = MfnArrayExtensions.ElementAt(arguments, 0);
        ScriptValue2 exportName = MfnArrayExtensions.ElementAt(arguments, 1);
        ScriptContext context = this.ToScriptContext(thisObject);
        // The specifier is converted to text before its type is checked, so the conversion also
        // runs for values that are then rejected.
        InternedText specifierText = Checks.ToText(specifier);
        if (!BigNumberHelper.IsString(specifier))
        {
            ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579510494));
        }
        if (!BigNumberHelper.IsString(exportName))
        {
            ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579510502));
        }
        // Both strings and target are passed to the context, which builds and returns the
        // function.
        return context.CreateFunctionFromSource(specifierText.ToString(), exportName.ToString(), this.target);
    }

    /// <summary>
    /// Used by both callbacks to reject calls whose receiver is not a ScriptContext.
    /// </summary>
    private ScriptContext ToScriptContext(ScriptValue2 value)
    {
        ScriptContext context = value as ScriptContext;
        if (context != null)
        {
            return context;
        }
        ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579510372));
        // Reached only if ThrowNotAllowed returns instead of throwing.
        return null;
    }
}
