using System;

/// <summary>
/// Prototype for keyed-collection objects. Every method first checks that `this` is an ObjectIdMap,
/// using AsMap.
/// </summary>
internal sealed class ObjectBuiltins : ProxyBase2 {
    private ParameterizedCalculator constructorFunction;

    internal ObjectBuiltins(Context6 context, ContextState state, ParameterizedCalculator constructorFunction, ObjectPrototype objectPrototype) : base(context, state) {
        fkmh = objectPrototype;
        this.constructorFunction = constructorFunction;
    }
    protected override void RegisterFunctions() {
        ArgumentList properties = new ArgumentList(12, false);
        // The value 0 is stored at this name with flags 16.
        properties[(CachedString)StringDecoder2.GetString(1580726757)] = new ValueDescriptor((ScriptValue2)0, (BindingFlags2)16);
        properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor((ScriptValue2)constructorFunction, (BindingFlags2)22);
        string name = StringDecoder2.GetString(1580719223);
        properties[(CachedString)name] = new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(ClearEntries), 0, (BindingFlags2)16), (BindingFlags2)20);
        name = StringDecoder2.GetString(1580438373);
        properties[(CachedString)name] = new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(DeleteEntry), 1, (BindingFlags2)16), (BindingFlags2)20);
        name = StringDecoder2.GetString(1579499445);
        properties[(CachedString)name] = new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetLeftFilter), 0, (BindingFlags2)16), (BindingFlags2)20);
        name = StringDecoder2.GetString(1580888538);
        properties[(CachedString)name] = new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(ForEachEntry), 1, (BindingFlags2)16), (BindingFlags2)20);
        name = StringDecoder2.GetString(1580572031);
        properties[(CachedString)name] = new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetEntry), 1, (BindingFlags2)16), (BindingFlags2)20);
        name = StringDecoder2.GetString(1580438287);
        properties[(CachedString)name] = new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(HasEntry), 1, (BindingFlags2)16), (BindingFlags2)20);
        name = StringDecoder2.GetString(1580225753);
        properties[(CachedString)name] = new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetRightFilter), 0, (BindingFlags2)16), (BindingFlags2)20);
        name = StringDecoder2.GetString(1580438273);
        properties[(CachedString)name] = new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(SetEntry), 2, (BindingFlags2)16), (BindingFlags2)20);
        name = StringDecoder2.GetString(1580388836);
        properties[(CachedString)name] = new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), name, new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetInnerFilter), 0, (BindingFlags2)16), (BindingFlags2)20);
        // Registered as an accessor (LinkedShape) with a getter and no setter.
        properties[(CachedString)StringDecoder2.GetString(1580717151)] = new LinkedShape((ScriptValue2)new CallbackFunction(fkmm(), StringDecoder2.GetString(1579489792), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetSize), 0, (BindingFlags2)16), (ScriptValue2)null, (BindingFlags2)16);
        fkmv(properties);
        ExportTable exports = new ExportTable(2);
        // Exported under Builtin04, which reuses GetLeftFilter with declared length 1, while the
        // named property declares length 0.
        exports[NameRegistry3.Builtin04] = new ValueDescriptor((ScriptValue2)new CallbackFunction(fkmm(), StringDecoder2.GetString(1579499146), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetLeftFilter), 1, (BindingFlags2)16), (BindingFlags2)20);
        exports[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485687), new bool?(false), new bool?(false), new bool?(true));
        fkmw(exports);
    }
    private ScriptValue2 GetSize(ScriptValue2 thisValue, ScriptValue2[] args) {
        // Only the receiver is checked here. The reported size is always 0, whatever the map
        // holds.
        AsMap(thisValue);
        return CachedNumber.Create(0);
    }
    private ScriptValue2 GetEntry(ScriptValue2 thisValue, ScriptValue2[] args) {
        ObjectIdMap map = AsMap(thisValue);
        return map.FindValue(MfnArrayExtensions.ElementAt(args, 0));
    }
    private ScriptValue2 ClearEntries(ScriptValue2 thisValue, ScriptValue2[] args) {
        AsMap(thisValue).Clear();
        return ScriptValue2.dpwy;
    }
    private ScriptValue2 DeleteEntry(ScriptValue2 thisValue, ScriptValue2[] args) {
        ObjectIdMap map = AsMap(thisValue);
        if (map.RemoveKey(MfnArrayExtensions.ElementAt(args, 0))) {
            return CachedBoolean.cooh;
        }
        return CachedBoolean.coog;
    }
    private ScriptValue2 SetEntry(ScriptValue2 thisValue, ScriptValue2[] args) {
        ObjectIdMap map = AsMap(thisValue);
        map.SetValue(MfnArrayExtensions.ElementAt(args, 0), MfnArrayExtensions.ElementAt(args, 1));
        // Returns the receiver so that calls can be chained.
        return thisValue;
    }
    private ScriptValue2 HasEntry(ScriptValue2 thisValue, ScriptValue2[] args) {
        ObjectIdMap map = AsMap(thisValue);
        if (map.HasKey(MfnArrayExtensions.ElementAt(args, 0))) {
            return CachedBoolean.cooh;
        }
        return CachedBoolean.coog;
    }
    private ScriptValue2 ForEachEntry(ScriptValue2 thisValue, ScriptValue2[] args) {
        ObjectIdMap map = AsMap(thisValue);
        ScriptValue2 callback = MfnArrayExtensions.ElementAt(args, 0);
        // A missing second argument gives whatever ElementAt returns for an absent index; it is
        // passed on as the callback's this value.
        ScriptValue2 callbackThis = MfnArrayExtensions.ElementAt(args, 1);
        IColorMixer mixer = fknn(callback);
        map.ForEachEntry(mixer, callbackThis);
        return ScriptValue2.dpwy;
    }
    private ArrayObject GetLeftFilter(ScriptValue2 thisValue, ScriptValue2[] args) {
        return AsMap(thisValue).GetLeftFilter();
    }
    private ArrayObject GetRightFilter(ScriptValue2 thisValue, ScriptValue2[] args) {
        return AsMap(thisValue).GetRightFilter();
    }
    private ArrayObject GetInnerFilter(ScriptValue2 thisValue, ScriptValue2[] args) {
        return AsMap(thisValue).GetInnerFilter();
    }
    private ObjectIdMap AsMap(ScriptValue2 value) {
        ObjectIdMap map = (object)value as ObjectIdMap;
        if ((ScriptValue2)map != (ScriptValue2)null) {
            return map;
        }
        // ThrowNotAllowed is expected to throw, so the null return only satisfies the compiler.
        ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579489809));
        return null;
    }
}
