/*
 * Builds the prototype members for objects backed by an ObjectCache2: a zero-valued property, the
 * stored constructor function, four native functions that read, test, write and delete cache
 * entries, and one symbol-keyed string value. The constructor stores the constructor function and
 * prototype, which DefineMembers then reads when it builds the property table. Each native
 * function first passes its receiver through RequireCache, so a call on anything other than an
 * ObjectCache2 raises a script error before the cache is touched.
 */
using System;

internal sealed class ArrayAccessMembers : ProxyBase2
{
    private readonly ExpressionCalculator constructorFunction;

    internal ArrayAccessMembers(Context6 context, ContextState state, ExpressionCalculator constructorFunction, ObjectPrototype prototype) : base(context, state)
    {
        this.prototype = prototype;
        this.constructorFunction = constructorFunction;
    }

    protected override void DefineMembers()
    {
        var properties = new ArgumentList(6, false);
        // Flagged Configurable only, without Writable, so scripts can redefine this zero value but
        // not assign to it.
        properties[(CachedString)StringDecoder2.GetString(1580726757)] = new ValueDescriptor((ScriptValue2)0, BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(constructorFunction, BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.Special);
        // The integer after each delegate is the function's declared argument count: 1 for the
        // three single-key operations here and 2 for SetEntry.
        properties[(CachedString)StringDecoder2.GetString(1580438373)] = new ValueDescriptor(new CallbackFunction(GetRealm(), StringDecoder2.GetString(1580438373), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(DeleteEntry), 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
        properties[(CachedString)StringDecoder2.GetString(1580572031)] = new ValueDescriptor(new CallbackFunction(GetRealm(), StringDecoder2.GetString(1580572031), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetEntry), 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
        properties[(CachedString)StringDecoder2.GetString(1580438287)] = new ValueDescriptor(new CallbackFunction(GetRealm(), StringDecoder2.GetString(1580438287), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(HasEntry), 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
        properties[(CachedString)StringDecoder2.GetString(1580438273)] = new ValueDescriptor(new CallbackFunction(GetRealm(), StringDecoder2.GetString(1580438273), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(SetEntry), 2, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
        SetProperties(properties);
        var symbols = new ExportTable(1);
        // The symbol-keyed value is a string from the string table, stored under
        // NameRegistry3.Builtin12.
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485617), false, false, true);
        SetSymbols(symbols);
    }

    private ScriptValue2 GetEntry(ScriptValue2 thisObj, ScriptValue2[] args)
    {
        var cache = RequireCache(thisObj);
        return cache.GetCached(MfnArrayExtensions.ElementAt(args, 0));
    }

    private ScriptValue2 DeleteEntry(ScriptValue2 thisObj, ScriptValue2[] args)
    {
        var cache = RequireCache(thisObj);
        // The length check short-circuits, so a call with no arguments returns false without
        // reaching RemoveCached; otherwise the result mirrors whether RemoveCached reported a
        // removal.
        if (args.Length == 0 || !cache.RemoveCached(MfnArrayExtensions.ElementAt(args, 0)))
        {
            return CachedBoolean.False;
        }
        return CachedBoolean.True;
    }

    private ScriptValue2 SetEntry(ScriptValue2 thisObj, ScriptValue2[] args)
    {
        var cache = RequireCache(thisObj);
        cache.SetCached(MfnArrayExtensions.ElementAt(args, 0), MfnArrayExtensions.ElementAt(args, 1));
        // Returns the receiver rather than the stored value, so calls can be chained.
        return thisObj;
    }

    private ScriptValue2 HasEntry(ScriptValue2 thisObj, ScriptValue2[] args)
    {
        var cache = RequireCache(thisObj);
        if (cache.TryGetCached(MfnArrayExtensions.ElementAt(args, 0)))
        {
            return CachedBoolean.True;
        }
        return CachedBoolean.False;
    }

    private ObjectCache2 RequireCache(ScriptValue2 value)
    {
        var cache = value as ObjectCache2;
        if (cache != null)
        {
            return cache;
        }
        // The null return is reached only if ThrowNotAllowed returns instead of throwing.
        ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579512419));
        return null;
    }
}
