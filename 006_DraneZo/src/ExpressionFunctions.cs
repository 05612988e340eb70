/*
 * Builds the prototype object for a registry type and routes its three callbacks to a
 * SubscriptionBinder receiver. RegisterMembers installs the constructor link, three non-enumerable
 * callback functions and one symbol-keyed string. Each callback starts with ResolveRegistry, which
 * throws unless the receiver is a SubscriptionBinder. RegisterTarget checks its arguments before
 * storing them together as one TypeTriple. UnregisterToken hands a checked token to Drain, and
 * CleanupSome passes an optional callback to SubscriptionBinder.Ignore.
 */
#nullable disable

///<summary>
/// Prototype members of the cleanup registry: register, unregister and cleanup.
///</summary>
internal sealed class ExpressionFunctions : ProxyBase2
{
    /// <summary>
    /// Stored by the constructor and published under the well-known constructor key as a
    /// non-enumerable value.
    /// </summary>
    private readonly MenuBinding constructorFunction;

    public ExpressionFunctions(Context6 engine, ContextState state, MenuBinding constructor, ObjectPrototype prototype)
        : base(engine, state)
    {
        constructorFunction = constructor;
        Prototype = prototype;
    }

    protected override void RegisterMembers()
    {
        var properties = new ArgumentList(4, false);
        properties[WellKnownKeys.Constructor] = new ValueDescriptor(constructorFunction, BindingFlags2.NonEnumerable);
        // The declared lengths are 2, 1 and 0, but RegisterTarget still reads a third argument as
        // the token.
        properties[(CachedString)StringDecoder2.GetString(1579483855)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1579483855), RegisterTarget, 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579483868)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1579483868), UnregisterToken, 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579483887)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1579483887), CleanupSome, 0, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        SetProperties(properties);

        var symbols = new ExportTable(1);
        // Only the symbol table carries this string, and it is configurable but not writable or
        // enumerable.
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579483653), BindingFlags2.Configurable);
        SetSymbols(symbols);
    }

    private ScriptValue2 RegisterTarget(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        SubscriptionBinder registry = ResolveRegistry(thisObject);
        ScriptValue2 targetValue = MfnArrayExtensions.ElementAt(arguments, 0);
        ScriptValue2 heldValue = MfnArrayExtensions.ElementAt(arguments, 1);
        ScriptValue2 unregisterToken = MfnArrayExtensions.ElementAt(arguments, 2);

        // The target must pass CanBeHeldWeakly for the engine's realm.
        if (!BigNumberHelper.CanBeHeldWeakly(targetValue, Engine.GetRealm()))
        {
            ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579483897));
        }

        // Rejects a call where the target and the held value are the same value under SameValue.
        if (ScriptValue2.SameValue(targetValue, heldValue))
        {
            ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579483792));
        }

        // The token may be undefined; any other token must pass the same check as the target.
        if (!BigNumberHelper.CanBeHeldWeakly(unregisterToken, Engine.GetRealm()) && !BigNumberHelper.IsUndefined(unregisterToken))
        {
            ThrowHelper2.ThrowNotAllowed(target, unregisterToken?.ToString() + StringDecoder2.GetString(1579486533));
        }

        // The registry is changed only after all three checks have run.
        var cell = new TypeTriple(targetValue, heldValue, unregisterToken);
        registry.Register(cell);
        return ScriptValue2.Undefined;
    }

    private ScriptValue2 UnregisterToken(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        SubscriptionBinder registry = ResolveRegistry(thisObject);
        ScriptValue2 unregisterToken = MfnArrayExtensions.ElementAt(arguments, 0);

        // Unlike RegisterTarget, an undefined token is not exempt here.
        if (!BigNumberHelper.CanBeHeldWeakly(unregisterToken, Engine.GetRealm()))
        {
            ThrowHelper2.ThrowNotAllowed(target, unregisterToken?.ToString() + StringDecoder2.GetString(1579486572));
        }

        // The result is whatever Drain returns for this token.
        return registry.Drain(unregisterToken);
    }

    private ScriptValue2 CleanupSome(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        // Called only for its receiver check; the resolved registry is not used.
        ResolveRegistry(thisObject);
        ScriptValue2 callback = MfnArrayExtensions.ElementAt(arguments, 0);

        // Only undefined or an IColorMixer callback gets past this check.
        if (!BigNumberHelper.IsUndefined(callback) && !(callback is IColorMixer))
        {
            ThrowHelper2.ThrowNotAllowed(target, callback?.ToString() + StringDecoder2.GetString(1579486473));
        }

        // A callback that is not an IColorMixer, such as undefined, reaches Ignore as null.
        SubscriptionBinder.Ignore(callback as IColorMixer);
        return ScriptValue2.Undefined;
    }

    private SubscriptionBinder ResolveRegistry(ScriptValue2 thisObject)
    {
        // ResolveRegistry is the shared receiver check for all three callbacks.
        var registry = thisObject as SubscriptionBinder;
        if (registry != null)
        {
            return registry;
        }

        ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579486481));
        return null;
    }
}
