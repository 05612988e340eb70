/*
 * Builds a script-engine constructor function whose members are host callbacks that work on script
 * objects. They copy properties, list keys, values and entries, read and define property
 * descriptors, change prototypes, and set or test integrity levels. The constructor creates the
 * ObjectPrototype scope and exposes it through a prototype descriptor that is not enumerable,
 * writable or configurable. RegisterFunctions then fills one property list with CallbackFunction
 * wrappers, each binding a decoded name to a private handler and a declared argument count. Create
 * and DefineProperties share ApplyProperties, IsSealed and IsFrozen share TestIntegrityLevel, and
 * FromEntries hands the nested AssignFunction to a batch runner.
 */
using System;

internal sealed partial class FunctionModule : FunctionBase2 {
    /// <summary>
    /// The scope is set before PrototypeDescriptor is built, because that descriptor wraps the
    /// value GetScope returns. The new ObjectPrototype is also given this function as an argument.
    /// </summary>
    internal FunctionModule(Context6 context, ContextState state) : base(context, state, ModuleKey) {
        SetScope(new ObjectPrototype(context, state, this));
        LengthDescriptor = ValueDescriptor.IndexedDescriptor.Index1;
        PrototypeDescriptor = new ValueDescriptor((ScriptValue2)GetScope(), BindingFlags2.NotEnumerable | BindingFlags2.NotWritable | BindingFlags2.NotConfigurable);
    }
    static FunctionModule() {
        // The static constructor runs once, before any instance constructor passes ModuleKey to
        // the base class, so the key is never unset at that point.
        ModuleKey = new InternedText(StringDecoder2.GetString(1580727742));
    }
    internal ObjectPrototype GetScope() {
        return scope;
    }
    private void SetScope(ObjectPrototype value) {
        scope = value;
    }
    protected override void RegisterFunctions() {
        // The function's own prototype comes from the data context in the configuration and is set
        // before any callback is created.
        Prototype = State.GetConfig().DataContextGetter().GetPrototype();
        ArgumentList properties = new ArgumentList(16, false);
        // In each entry the decoded name is used twice, once as the property key and once as the
        // callback's name. The integer after the delegate is the declared argument count, here 2,
        // and the outer flags make the member Writable and Configurable.
        properties[(CachedString)StringDecoder2.GetString(1580438080)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1580438080),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(Assign),
            2, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579499445)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579499445),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetEntries),
            1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579508970)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579508970),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(FromEntries),
            1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        // For some callbacks, such as this one, the function object itself gets NotEnumerable,
        // NotWritable and NotConfigurable flags. The property that holds it is still Writable and
        // Configurable.
        properties[(CachedString)StringDecoder2.GetString(1580838084)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1580838084),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(ResolveNullValue),
            1, BindingFlags2.NotEnumerable | BindingFlags2.NotWritable | BindingFlags2.NotConfigurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579488140)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579488140),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(LookupDefined),
            2, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579508980)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579508980),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetOwnPropertyDescriptors),
            1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579508884)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579508884),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetOwnPropertyNames),
            1, BindingFlags2.NotEnumerable | BindingFlags2.NotWritable | BindingFlags2.NotConfigurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579508926)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579508926),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetOwnPropertySymbols),
            1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579489889)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579489889),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GroupBy),
            2, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579509570)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579509570),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(Create),
            2, BindingFlags2.NotEnumerable | BindingFlags2.NotWritable | BindingFlags2.NotConfigurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580838099)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1580838099),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(DefineProperty),
            3, BindingFlags2.NotEnumerable | BindingFlags2.NotWritable | BindingFlags2.NotConfigurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579509585)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579509585),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(DefineProperties),
            2, BindingFlags2.NotEnumerable | BindingFlags2.NotWritable | BindingFlags2.NotConfigurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580645073)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1580645073),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(Is),
            2, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579509630)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579509630),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(Seal),
            1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579509619)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579509619),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(Freeze),
            1, BindingFlags2.NotEnumerable | BindingFlags2.NotWritable | BindingFlags2.NotConfigurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579488204)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579488204),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(PreventExtensions),
            1, BindingFlags2.NotEnumerable | BindingFlags2.NotWritable | BindingFlags2.NotConfigurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579509510)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579509510),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(IsSealed),
            1, BindingFlags2.NotEnumerable | BindingFlags2.NotWritable | BindingFlags2.NotConfigurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579509527)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579509527),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(IsFrozen),
            1, BindingFlags2.NotEnumerable | BindingFlags2.NotWritable | BindingFlags2.NotConfigurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579488212)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579488212),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(IsExtensible),
            1, BindingFlags2.NotEnumerable | BindingFlags2.NotWritable | BindingFlags2.NotConfigurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580225753)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1580225753),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetKeys),
            1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580388836)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1580388836),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetValues),
            1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579488173)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579488173),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(SetPrototypeOf),
            2, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1579509540)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(
            GetContext(),
            StringDecoder2.GetString(1579509540),
            new System.Func<ScriptValue2, ScriptValue2[], ScriptValue2>(HasOwn),
            2, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);

        // All members are installed in one SetProperties call once the list is complete.
        SetProperties(properties);
    }
    /// <summary>
    /// Converts the first argument to an object and returns it at once when no source follows.
    /// Otherwise each later argument that is not null or undefined is converted, and its own string
    /// and symbol keys are visited in order. A key is copied with Get and Set (passing true) only
    /// when its descriptor is not the shared Default placeholder and reports IsEnabled. Later
    /// sources overwrite earlier ones: a source with a = 1 followed by one with a = 2 leaves a as
    /// 2.
    /// </summary>
    private ScriptValue2 Assign(ScriptValue2 thisValue, ScriptValue2[] args) {
        int index;

        // The target is converted before the length check, so it is converted even when no sources
        // follow.
        ArrayObject target = Checks.ToObject(State, MfnArrayExtensions.ElementAt(args, 0));
        if (args.Length < 2) {
            return target;
        }
        for (index = 1; index < args.Length; index++) {
            ArrayObject source;

            ScriptValue2 sourceValue = args[index];
            if (!BigNumberHelper.IsNullOrUndefined(sourceValue)) {
                source = Checks.ToObject(State, sourceValue);
                foreach (ScriptValue2 key in source.GetOwnPropertyKeys(JsValueType.String | JsValueType.Symbol)) {
                    ValueDescriptor descriptor = source.GetOwnProperty(key);
                    if (!ReferenceEquals(descriptor, ValueDescriptor.Default) && descriptor.IsEnabled()) {
                        ScriptValue2 value = source.Get(key);
                        target.Set(key, value, true);
                    }
                }
            }
        }
        return target;
    }
    private ScriptValue2 GetEntries(ScriptValue2 thisValue, ScriptValue2[] args) {
        // Converts the argument and returns the ObjectSet produced by EnumerableOwnProperties in
        // Entries mode.
        ObjectSet entries = Checks.ToObject(State, MfnArrayExtensions.ElementAt(args, 0)).EnumerableOwnProperties(ArrayObject.ResolveMode.Entries);
        return entries;
    }
    private ScriptValue2 FromEntries(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 iterable = MfnArrayExtensions.ElementAt(args, 0);

        // The argument must be object-coercible before the result object is created or the
        // iterator is requested.
        Checks.RequireObjectCoercible(Context, iterable);
        ArrayObject result = State.GetConfig().CoreContextGetter().CreateArray(0);

        // The shared AssignFunction instance is the callback for RunBatch. Its Mix converts a key
        // with ToPropertyKey and defines the paired value as a data property on the result.
        FunctionModule.AssignFunction assign = AssignFunction.Instance2;
        // The iterator is requested from the same first argument in synchronous mode, with null
        // passed as the last argument.
        ResolvedSymbol iterator = MfnArrayExtensions.ElementAt(args, 0).GetIterator(State, EvalFlags.Sync, null);
        StreamWorker.RunBatch(result, iterator, assign);
        return result;
    }
    private static ScriptValue2 Is(ScriptValue2 thisValue, ScriptValue2[] args) {
        // Compares the first two arguments with SameValue and converts the boolean to a script
        // value. The method is static because it reads no instance state.
        ScriptValue2 result = (ScriptValue2)ScriptValue2.SameValue(MfnArrayExtensions.ElementAt(args, 0), MfnArrayExtensions.ElementAt(args, 1));
        return result;
    }
    /// <summary>
    /// With no argument, or with a null or undefined first argument, the call takes the
    /// EvaluateArguments path. Otherwise the first argument goes through ToObject and is returned,
    /// so a call with 5 returns ToObject of 5 and later arguments are ignored.
    /// </summary>
    public override ScriptValue2 ReportError(ScriptValue2 thisValue, ScriptValue2[] args) {
        if (args.Length == 0) {
            return EvaluateArguments(args);
        }
        if (BigNumberHelper.IsNullOrUndefined(args[0])) {
            return EvaluateArguments(args);
        }
        return Checks.ToObject(State, args[0]);
    }
    public ArrayObject EvaluateArguments(ScriptValue2[] args) {
        // Passes this function to Evaluate together with the arguments.
        return Evaluate(args, this);
    }
    /// <summary>
    /// Returns a new ScriptObjectMap for the current context. A positive capacity pre-sizes its
    /// property list, for example 4 gives a list of capacity 4, while zero or a negative value
    /// hands a null list to SetProperties.
    /// </summary>
    internal ArrayObject CreateArray(int capacity) {
        ScriptObjectMap result = new ScriptObjectMap(Context);

        ArgumentList properties = null;
        if (capacity > 0) {
            properties = new ArgumentList(capacity, true);
        }
        result.SetProperties(properties);
        return result;
    }
    public ScriptValue2 ResolveNullValue(ScriptValue2 thisValue, ScriptValue2[] args) {
        // Converts the argument and reads its prototype, mapping a C# null to the script Null
        // value so callers never receive a null reference.
        ScriptValue2 prototype = Checks.ToObject(State, MfnArrayExtensions.ElementAt(args, 0)).GetPrototypeOf();

        if (prototype is null) {
            prototype = ScriptValue2.Null;
        }
        return prototype;
    }
    /// <summary>
    /// The target must be object-coercible, and the new prototype must be an object or null,
    /// otherwise a not-allowed error is raised with a formatted message naming the value. A
    /// coercible target that is not an ArrayObject, such as a number, is returned unchanged and no
    /// prototype is touched. For an object, a false result from SetPrototypeOf raises a not-allowed
    /// error with no message.
    /// </summary>
    private ScriptValue2 SetPrototypeOf(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 target = MfnArrayExtensions.ElementAt(args, 0);

        Checks.RequireObjectCoercible(Context, target);
        ScriptValue2 prototype = MfnArrayExtensions.ElementAt(args, 1);

        if (!BigNumberHelper.IsObject(prototype)) {
            if (!BigNumberHelper.IsNull(prototype)) {
                ThrowHelper2.ThrowNotAllowed(State, string.Format(StringDecoder2.GetString(1579509563), prototype));
            }
        }
        ArrayObject targetObject = target as ArrayObject;

        if (targetObject == null) {
            return target;
        }
        if (!targetObject.SetPrototypeOf(prototype)) {
            ThrowHelper2.ThrowNotAllowed(State, null);
        }
        return targetObject;
    }
    private ScriptValue2 HasOwn(ScriptValue2 thisValue, ScriptValue2[] args) {
        // The target is converted before the key, so errors from converting the object surface
        // first. Only own properties count, and an inherited key gives False.
        ArrayObject target = Checks.ToObject(State, MfnArrayExtensions.ElementAt(args, 0));
        ScriptValue2 key = Checks.ToPropertyKey(MfnArrayExtensions.ElementAt(args, 1));

        if (target.HasOwnProperty(key)) {
            return CachedBoolean.True;
        }
        return CachedBoolean.False;
    }
    /// <summary>
    /// Converts target and key, then turns the own descriptor into a script value with
    /// ExportProperties. GetOwnPropertyDescriptors uses the same helper and treats an Undefined
    /// result as a missing property.
    /// </summary>
    internal ScriptValue2 LookupDefined(ScriptValue2 thisValue, ScriptValue2[] args) {
        ArrayObject target = Checks.ToObject(State, MfnArrayExtensions.ElementAt(args, 0));
        ScriptValue2 key = Checks.ToPropertyKey(MfnArrayExtensions.ElementAt(args, 1));

        ValueDescriptor descriptor = target.GetOwnProperty(key);
        return ValueDescriptor.ExportProperties(GetContext(), descriptor, false);
    }
    private ScriptValue2 GetOwnPropertyDescriptors(ScriptValue2 thisValue, ScriptValue2[] args) {
        ArrayObject source = Checks.ToObject(State, MfnArrayExtensions.ElementAt(args, 0));
        // Keys are collected once up front, so the loop below walks a fixed list even if lookups
        // change the object.
        System.Collections.Generic.List<ScriptValue2> keys = source.GetOwnPropertyKeys(JsValueType.String | JsValueType.Symbol);
        ArrayObject result = State.GetConfig().CoreContextGetter().CreateArray(0);

        ScriptValue2 value;
        ValueDescriptor descriptor;
        foreach (ScriptValue2 key in keys) {
            descriptor = source.GetOwnProperty(key);
            value = ValueDescriptor.ExportProperties(GetContext(), descriptor, false);
            // An export of Undefined leaves its key out, so an object with two own properties
            // gives a result with at most two descriptor entries.
            if (!ReferenceEquals(value, ScriptValue2.Undefined)) {
                result.CreateDataProperty(key, value);
            }
        }
        return result;
    }
    private ScriptValue2 GetOwnPropertyNames(ScriptValue2 thisValue, ScriptValue2[] args) {
        // Only string keys are listed here and only symbol keys in GetOwnPropertySymbols, and both
        // pass the key list to the same CreateFromList call.
        System.Collections.Generic.List<ScriptValue2> keys = Checks.ToObject(State, MfnArrayExtensions.ElementAt(args, 0)).GetOwnPropertyKeys(JsValueType.String);

        return State.GetConfig().GetAccountService().CreateFromList(keys);
    }
    private ScriptValue2 GetOwnPropertySymbols(ScriptValue2 thisValue, ScriptValue2[] args) {
        System.Collections.Generic.List<ScriptValue2> keys = Checks.ToObject(State, MfnArrayExtensions.ElementAt(args, 0)).GetOwnPropertyKeys(JsValueType.Symbol);

        return State.GetConfig().GetAccountService().CreateFromList(keys);
    }
    /// <summary>
    /// Rejects a prototype that is neither an object nor null and appends the value to the error
    /// text. The new object is created with DefaultCapacity.
    /// </summary>
    private ScriptValue2 Create(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 prototype = MfnArrayExtensions.ElementAt(args, 0);

        if (!BigNumberHelper.IsObject(prototype)) {
            if (!BigNumberHelper.IsNull(prototype)) {
                ThrowHelper2.ThrowNotAllowed(State, StringDecoder2.GetString(1579509757) + prototype);
            }
        }
        ArrayObject result = GetContext().GetState().GetConfig().CoreContextGetter().CreateArray(MfnArrayExtensions.DefaultCapacity);

        // A script null becomes a C# null Prototype, so Create with null yields an object with no
        // prototype.
        result.Prototype = BigNumberHelper.IsNull(prototype) ? null : BigNumberHelper.AsObject(prototype);
        ScriptValue2 properties = MfnArrayExtensions.ElementAt(args, 1);

        // Only an undefined second argument skips ApplyProperties, so a null there still reaches
        // ToObject inside it.
        if (!BigNumberHelper.IsUndefined(properties)) {
            ApplyProperties(result, properties);
        }
        return result;
    }
    private ScriptValue2 DefineProperty(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 target = MfnArrayExtensions.ElementAt(args, 0);
        // Only an ArrayObject target is accepted; any other value raises a not-allowed error
        // before the key or attributes are read.
        if (!(target is ArrayObject)) {
            ThrowHelper2.ThrowNotAllowed(State, StringDecoder2.GetString(1579509674));
            return null;
        }
        ScriptValue2 key = Checks.ToPropertyKey(MfnArrayExtensions.ElementAt(args, 1));
        ScriptValue2 attributes = MfnArrayExtensions.ElementAt(args, 2);
        // The key is converted before the attributes, and FromObject builds the descriptor that is
        // then defined on the target, which is returned.
        ValueDescriptor descriptor = ValueDescriptor.FromObject(State, attributes);

        ((ArrayObject) target).DefinePropertyOrThrow(key, descriptor);
        return target;
    }
    private ScriptValue2 DefineProperties(ScriptValue2 thisValue, ScriptValue2[] args) {
        // A target that is not an ArrayObject raises the same error as DefineProperty before the
        // properties argument is read.
        ArrayObject target = MfnArrayExtensions.ElementAt(args, 0) as ArrayObject;

        if (target == null) {
            ThrowHelper2.ThrowNotAllowed(State, StringDecoder2.GetString(1579509674));
        }
        ScriptValue2 properties = MfnArrayExtensions.ElementAt(args, 1);
        return ApplyProperties(target, properties);
    }
    /// <summary>
    /// Works in two passes. First, every own string or symbol key of the converted properties
    /// object whose descriptor is not Default and reports IsEnabled is read and turned into a
    /// ValueDescriptor by FromObject. Only after all of them are built are they defined on the
    /// target, in key order. So if FromObject throws for any entry, none of the earlier entries
    /// have been defined yet.
    /// </summary>
    private ScriptValue2 ApplyProperties(ArrayObject target, ScriptValue2 properties) {
        int index;
        ArrayObject source = Checks.ToObject(State, properties);
        ScriptValue2 key;

        System.Collections.Generic.List<ScriptValue2> keys = source.GetOwnPropertyKeys(JsValueType.String | JsValueType.Symbol);

        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ScriptValue2, ValueDescriptor>> descriptors = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ScriptValue2, ValueDescriptor>>();
        for (index = 0; index < keys.Count; index++) {
            key = keys[index];
            ValueDescriptor own = source.GetOwnProperty(key);

            if (!ReferenceEquals(own, ValueDescriptor.Default) && own.IsEnabled()) {
                ScriptValue2 attributes = source.Get(key);

                ValueDescriptor descriptor = ValueDescriptor.FromObject(State, attributes);
                descriptors.Add(new System.Collections.Generic.KeyValuePair<ScriptValue2, ValueDescriptor>(key, descriptor));
            }
        }
        foreach (System.Collections.Generic.KeyValuePair<ScriptValue2, ValueDescriptor> entry in descriptors) {
            target.DefinePropertyOrThrow(entry.Key, entry.Value);
        }
        return target;
    }
    /// <summary>
    /// A value that is not an ArrayObject is returned as it is. For an object, a false result from
    /// SetIntegrityLevel at the Sealed level raises a not-allowed error with no message, and Freeze
    /// and PreventExtensions below follow the same shape.
    /// </summary>
    private ScriptValue2 Seal(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 value = MfnArrayExtensions.ElementAt(args, 0);
        if (!(value is ArrayObject)) {
            return value;
        }
        ArrayObject target = (ArrayObject) value;
        if (!target.SetIntegrityLevel(ArrayObject.SheetFlag.Sealed)) {
            ThrowHelper2.ThrowNotAllowed(State, null);
        }
        return target;
    }
    private ScriptValue2 Freeze(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 value = MfnArrayExtensions.ElementAt(args, 0);
        if (!(value is ArrayObject)) {
            return value;
        }
        ArrayObject target = (ArrayObject) value;
        if (!target.SetIntegrityLevel(ArrayObject.SheetFlag.Frozen)) {
            ThrowHelper2.ThrowNotAllowed(State, null);
        }
        return target;
    }
    private ScriptValue2 PreventExtensions(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 value = MfnArrayExtensions.ElementAt(args, 0);
        if (!(value is ArrayObject)) {
            return value;
        }
        ArrayObject target = (ArrayObject) value;
        if (!target.PreventExtensions()) {
            ThrowHelper2.ThrowNotAllowed(State, null);
        }
        return target;
    }
    /// <summary>
    /// A value that is not an ArrayObject counts as sealed and gets True, and objects are checked
    /// by TestIntegrityLevel. IsFrozen applies the same rule at the Frozen level.
    /// </summary>
    private static ScriptValue2 IsSealed(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 value = MfnArrayExtensions.ElementAt(args, 0);
        if (!(value is ArrayObject)) {
            return CachedBoolean.True;
        }
        return TestIntegrityLevel((ArrayObject) value, ArrayObject.SheetFlag.Sealed);
    }
    private static ScriptValue2 IsFrozen(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 value = MfnArrayExtensions.ElementAt(args, 0);
        if (!(value is ArrayObject)) {
            return CachedBoolean.True;
        }
        return TestIntegrityLevel((ArrayObject) value, ArrayObject.SheetFlag.Frozen);
    }
    /// <summary>
    /// An extensible object is never at either level. Otherwise each own key is checked, skipping
    /// keys whose lookup yields the Default descriptor. Any descriptor reporting IsFrozen gives
    /// False, and at the Frozen level so does one that is both IsSpecified and IsVisible. A
    /// non-extensible object with no own keys therefore returns True for both levels.
    /// </summary>
    private static ScriptValue2 TestIntegrityLevel(ArrayObject target, ArrayObject.SheetFlag level) {
        if (target.IsExtensible()) {
            return CachedBoolean.False;
        }
        foreach (ScriptValue2 key in target.GetOwnPropertyKeys(JsValueType.String | JsValueType.Symbol)) {
            ValueDescriptor descriptor = target.GetOwnProperty(key);
            if (ReferenceEquals(descriptor, ValueDescriptor.Default)) {
                continue;
            }
            if (descriptor.IsFrozen()) {
                return CachedBoolean.False;
            }
            if (level == ArrayObject.SheetFlag.Frozen && descriptor.IsSpecified() && descriptor.IsVisible()) {
                return CachedBoolean.False;
            }
        }
        return CachedBoolean.True;
    }
    /// <summary>
    /// Values that are not ArrayObjects report False here, the opposite default from IsSealed and
    /// IsFrozen.
    /// </summary>
    private static ScriptValue2 IsExtensible(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 value = MfnArrayExtensions.ElementAt(args, 0);
        if (!(value is ArrayObject)) {
            return CachedBoolean.False;
        }
        return (ScriptValue2)((ArrayObject) value).IsExtensible();
    }
    /// <summary>
    /// GetKeys and GetValues differ from GetEntries only in the ResolveMode passed to
    /// EnumerableOwnProperties.
    /// </summary>
    private ScriptValue2 GetKeys(ScriptValue2 thisValue, ScriptValue2[] args) {
        ObjectSet keys = Checks.ToObject(State, MfnArrayExtensions.ElementAt(args, 0)).EnumerableOwnProperties(ArrayObject.ResolveMode.Keys);
        return keys;
    }
    private ScriptValue2 GetValues(ScriptValue2 thisValue, ScriptValue2[] args) {
        ObjectSet values = Checks.ToObject(State, MfnArrayExtensions.ElementAt(args, 0)).EnumerableOwnProperties(ArrayObject.ResolveMode.Values);
        return values;
    }
    private ScriptValue2 GroupBy(ScriptValue2 thisValue, ScriptValue2[] args) {
        ScriptValue2 items = MfnArrayExtensions.ElementAt(args, 0);
        ScriptValue2 callback = MfnArrayExtensions.ElementAt(args, 1);

        // BuildNodeMap takes the items and the callback and returns a dictionary from group key to
        // ObjectSet, with false passed as its last argument.
        System.Collections.Generic.Dictionary<ScriptValue2, ObjectSet> groups = NodeMapBuilder.BuildNodeMap(Context, State, items, callback, false);

        // Each group becomes an enumerable, writable and configurable property of a fresh object
        // created with a null second argument, added in the dictionary's enumeration order.
        ScriptObjectMap result = ArrayObject.CreateObject(Context, null);
        foreach (System.Collections.Generic.KeyValuePair<ScriptValue2, ObjectSet> group in groups) {
            result.AddProperty(group.Key, new ValueDescriptor((ScriptValue2)group.Value, BindingFlags2.Enumerable | BindingFlags2.Writable | BindingFlags2.Configurable));
        }
        return result;
    }
    private sealed partial class AssignFunction : IColorMixer {
        static AssignFunction() {
            // Creates the single shared instance that FromEntries passes to RunBatch.
            Instance2 = new FunctionModule.AssignFunction();
        }

        /// <summary>
        /// Casts target to ArrayObject, so any other target throws InvalidCastException. The first
        /// argument is converted to a property key and the second is defined as a data property,
        /// then Undefined is returned. With arguments "x" and 3, the target gains x equal to 3.
        /// </summary>
        public ScriptValue2 Mix(ScriptValue2 target, params ScriptValue2[] args) {
            ArrayObject targetObject = (ArrayObject) target;
            ScriptValue2 key = MfnArrayExtensions.ElementAt(args, 0);
            ScriptValue2 value = MfnArrayExtensions.ElementAt(args, 1);
            ScriptValue2 propertyKey = Checks.ToPropertyKey(key);
            targetObject.CreateDataPropertyOrThrow(propertyKey, value);
            return ScriptValue2.Undefined;
        }
    }
}
