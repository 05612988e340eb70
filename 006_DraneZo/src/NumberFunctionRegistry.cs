/// <summary>
/// Script function object for numbers: calling it converts its first argument to a NumberValue, and
/// Initialize fills a FunctionTable with eight read-only numeric constants and six native
/// functions. The constructor builds a NumberFormatFunctions provider that receives this registry
/// and stores it, along with NumberValue.cheu, in two wrapper fields; GetProvider returns that same
/// provider, and CreateProxy attaches it to each NumericHelpers it makes. The four predicate
/// methods share one pattern: an argument that is not a NumberValue gives false without any
/// conversion, and infinity and NaN are rejected before integer tests.
/// </summary>
internal sealed class NumberFunctionRegistry : FunctionBase, IPathCombiner {
    private readonly NumberFormatFunctions provider;
    public NumberFunctionRegistry(EvaluationContext2 context, CellReference reference, ExpressionFunctionLibrary library, ObjectPrototype objectPrototype) : base(context, reference, FunctionName) {
        doqz = library;
        provider = new NumberFormatFunctions(context, reference, this, objectPrototype);
        // dgxd holds NumberValue.cheu with Configurable, while dgxc holds the provider with
        // AllForbidden, so the two wrappers differ in the flags they carry.
        dgxd = new ValueWrapper2((ScriptValue)NumberValue.cheu, ValueKind2.Configurable);
        dgxc = new ValueWrapper2((ScriptValue)GetProvider(), ValueKind2.AllForbidden);
    }
    private static readonly StringValue FunctionName = new StringValue(StringTable2.GetString2(2121957520));
    protected override void Initialize() {
        // Fourteen entries are added below, eight constants and six functions, against a size
        // argument of 15.
        FunctionTable table = new FunctionTable(15, false);
        SymbolKey maxValueKey = (SymbolKey)StringTable2.GetString2(2121406862);
        // Each constant is an inner AllForbidden wrapper wrapped again, unlike the function
        // entries, which pass three explicit flags.
        table[maxValueKey] = new ValueWrapper2(new ValueWrapper2((ScriptValue)double.MaxValue, ValueKind2.AllForbidden));
        SymbolKey minValueKey = (SymbolKey)StringTable2.GetString2(2121406974);
        // double.Epsilon is the smallest positive subnormal double, about 4.94e-324, not the most
        // negative value.
        table[minValueKey] = new ValueWrapper2(new ValueWrapper2((ScriptValue)double.Epsilon, ValueKind2.AllForbidden));
        SymbolKey nanKey = (SymbolKey)StringTable2.GetString2(2121420603);
        table[nanKey] = new ValueWrapper2(new ValueWrapper2((ScriptValue)double.NaN, ValueKind2.AllForbidden));
        SymbolKey negativeInfinityKey = (SymbolKey)StringTable2.GetString2(2121420011);
        table[negativeInfinityKey] = new ValueWrapper2(new ValueWrapper2((ScriptValue)double.NegativeInfinity, ValueKind2.AllForbidden));
        SymbolKey positiveInfinityKey = (SymbolKey)StringTable2.GetString2(2121419971);
        table[positiveInfinityKey] = new ValueWrapper2(new ValueWrapper2((ScriptValue)double.PositiveInfinity, ValueKind2.AllForbidden));
        SymbolKey epsilonKey = (SymbolKey)StringTable2.GetString2(2121120979);
        // 2.220446049250313e-16 is 2 to the power of -52, the gap between 1.0 and the next larger
        // double.
        table[epsilonKey] = new ValueWrapper2(new ValueWrapper2((ScriptValue)2.220446049250313e-16, ValueKind2.AllForbidden));
        SymbolKey minSafeIntegerKey = (SymbolKey)StringTable2.GetString2(2121120961);
        // 9007199254740991 is 2 to the power of 53 minus 1; the two integer bounds are negatives
        // of each other.
        table[minSafeIntegerKey] = new ValueWrapper2(new ValueWrapper2((ScriptValue)(-9007199254740991L), ValueKind2.AllForbidden));
        SymbolKey maxSafeIntegerKey = (SymbolKey)StringTable2.GetString2(2121121592);
        table[maxSafeIntegerKey] = new ValueWrapper2(new ValueWrapper2((ScriptValue)9007199254740991L, ValueKind2.AllForbidden));
        SymbolKey isFiniteKey = (SymbolKey)StringTable2.GetString2(2121416991);
        // Every function entry passes the flags true, false, true; the last argument before the
        // kind is the declared parameter count, 1 here.
        table[isFiniteKey] = new ValueWrapper2((ScriptValue)new NativeFunction(dorc(), StringTable2.GetString2(2121416991), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(IsFinite), 1, ValueKind2.Configurable), new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));
        SymbolKey isIntegerKey = (SymbolKey)StringTable2.GetString2(2121121583);
        table[isIntegerKey] = new ValueWrapper2((ScriptValue)new NativeFunction(dorc(), StringTable2.GetString2(2121121583), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(IsInteger), 1, ValueKind2.Configurable), new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));
        SymbolKey isNaNKey = (SymbolKey)StringTable2.GetString2(2121416979);
        table[isNaNKey] = new ValueWrapper2((ScriptValue)new NativeFunction(dorc(), StringTable2.GetString2(2121416979), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(IsNaN), 1, ValueKind2.Configurable), new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));
        SymbolKey isSafeIntegerKey = (SymbolKey)StringTable2.GetString2(2121121567);
        table[isSafeIntegerKey] = new ValueWrapper2((ScriptValue)new NativeFunction(dorc(), StringTable2.GetString2(2121121567), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(IsSafeInteger), 1, ValueKind2.Configurable), new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));
        SymbolKey firstSharedKey = (SymbolKey)StringTable2.GetString2(2121416994);
        // The two Operators2 functions are registered with a declared parameter count of 0.
        table[firstSharedKey] = new ValueWrapper2((ScriptValue)new NativeFunction(dorc(), StringTable2.GetString2(2121416994), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(Operators2.gqsn), 0, ValueKind2.Configurable), new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));
        SymbolKey secondSharedKey = (SymbolKey)StringTable2.GetString2(2121417011);
        table[secondSharedKey] = new ValueWrapper2((ScriptValue)new NativeFunction(dorc(), StringTable2.GetString2(2121417011), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(Operators2.gqsm), 0, ValueKind2.Configurable), new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));
        // dork receives the finished table, so every entry must be in place before this call.
        dork(table);
    }
    /// <summary>
    /// Only a NumberValue is tested; a numeric string or any other value yields false rather than
    /// being converted first. A finite number returns dygd; infinity or NaN returns dygc.
    /// </summary>
    private static ScriptValue IsFinite(ScriptValue thisObject, ScriptValue[] arguments) {
        NumberValue number = ValueArrayExtensions.GetOrDefault(arguments, 0) as NumberValue;
        if (object.ReferenceEquals(number, null)) {
            return (ScriptValue)false;
        }
        if (!double.IsInfinity(number.chek) && !double.IsNaN(number.chek)) {
            return BooleanValue.dygd;
        }
        return BooleanValue.dygc;
    }
    /// <summary>
    /// The integer test compares the number with the result of crfj on it; a value passes only when
    /// the two are exactly equal.
    /// </summary>
    private static ScriptValue IsInteger(ScriptValue thisObject, ScriptValue[] arguments) {
        NumberValue number = ValueArrayExtensions.GetOrDefault(arguments, 0) as NumberValue;
        if (object.ReferenceEquals(number, null)) {
            return (ScriptValue)false;
        }
        if (double.IsInfinity(number.chek) || double.IsNaN(number.chek)) {
            return BooleanValue.dygc;
        }
        return (ScriptValue)(ValueConverter.crfj((ScriptValue)number) == number.chek);
    }
    private static ScriptValue IsNaN(ScriptValue thisObject, ScriptValue[] arguments) {
        NumberValue number = ValueArrayExtensions.GetOrDefault(arguments, 0) as NumberValue;
        if (object.ReferenceEquals(number, null)) {
            return (ScriptValue)false;
        }
        return (ScriptValue)double.IsNaN(number.chek);
    }
    /// <summary>
    /// Same checks as IsInteger plus a magnitude bound: 9007199254740991 passes, while
    /// 9007199254740992, which is 2 to the power of 53, fails because its absolute value exceeds
    /// 9.007199254740991e+15.
    /// </summary>
    private static ScriptValue IsSafeInteger(ScriptValue thisObject, ScriptValue[] arguments) {
        NumberValue number = ValueArrayExtensions.GetOrDefault(arguments, 0) as NumberValue;
        if (object.ReferenceEquals(number, null)) {
            return (ScriptValue)false;
        }
        if (double.IsInfinity(number.chek) || double.IsNaN(number.chek)) {
            return BooleanValue.dygc;
        }
        double integer = ValueConverter.crfj((ScriptValue)number);
        if (integer != number.chek) {
            return (ScriptValue)false;
        }
        return (ScriptValue)(System.Math.Abs(integer) <= 9.007199254740991e+15);
    }
    /// <summary>
    /// Calling the function object ignores the this value and converts only the first argument.
    /// </summary>
    public override ScriptValue Evaluate(ScriptValue thisObject, ScriptValue[] arguments) {
        return ToNumber(arguments);
    }
    /// <summary>
    /// With no arguments the result is NumberValue.chet. A BigInt becomes the nearest double
    /// value. Any other converted value is cast directly and throws
    /// InvalidCastException if it is not a NumberValue.
    /// </summary>
    private static NumberValue ToNumber(ScriptValue[] arguments) {
        // The default NumberValue.chet is returned unchanged when the argument array is empty.
        NumberValue result = NumberValue.chet;
        if (arguments.Length != 0) {
            ScriptValue value = ValueConverter.crfe(arguments[0]);
            if (ValueChecks.edpn(value)) {
                result = NumberValue.chey((double)((BigIntValue)value).gupz);
            } else {
                result = (NumberValue)value;
            }
        }
        return result;
    }
    public NumberFormatFunctions GetProvider() {
        return provider;
    }
    /// <summary>
    /// The proxy gets dorc() and the value, then has its doqz set to this registry's provider, so
    /// all proxies share one provider instance.
    /// </summary>
    public NumericHelpers CreateProxy(NumberValue value) {
        NumericHelpers proxy = new NumericHelpers(dorc(), value);
        proxy.doqz = GetProvider();
        return proxy;
    }
    /// <summary>
    /// SelectProvider reads the provider from the hub's event bus; NewProxy ignores the reference
    /// argument and, unlike CreateProxy, leaves doqz unset.
    /// </summary>
    [System.Serializable]
    private sealed class Factories {
        public static System.Func<ServiceHub, ResultValue2> ProviderSelector;
        public static System.Func<EvaluationContext2, CellReference, NumberValue, NumericHelpers> ProxyFactory;
        public static readonly NumberFunctionRegistry.Factories Instance = new NumberFunctionRegistry.Factories();
        internal ResultValue2 SelectProvider(ServiceHub hub) {
            return hub.GetEventBus().GetProvider();
        }
        internal NumericHelpers NewProxy(EvaluationContext2 context, CellReference reference, NumberValue value) {
            return new NumericHelpers(context, value);
        }
    }
}
