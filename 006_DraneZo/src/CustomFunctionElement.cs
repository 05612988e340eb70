/*
 * Implements a script constructor function that can't be called as a plain function. Constructing
 * it reads a length and an optional second value and hands both to CreateBuffer. The constructor
 * builds a companion ArrayMethods object from the object prototype and publishes it in a
 * descriptor with every permission withheld, next to a configurable descriptor that holds the
 * number 1. RegisterDescriptors adds a helper method that tests its argument's type, and a
 * symbol-keyed callback that returns its receiver.
 */
using System;

internal sealed partial class CustomFunctionElement : FunctionBase2 {
    /// <summary>
    /// functionDescriptor is a static field set in the static constructor, so C# has already
    /// assigned it before any instance reaches this base call.
    /// </summary>
    internal CustomFunctionElement(Context6 realm, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype) : base(realm, state, functionDescriptor) {
        seriesOptions = functionPrototype;
        SetArrayMethods(new ArrayMethods(realm, this, objectPrototype));
        defaultValue = new ValueDescriptor((ScriptValue2)1, BindingFlags2.Configurable);
        // GetArrayMethods reads the field that SetArrayMethods wrote two lines above, so this line
        // must stay after that call or it would publish null.
        resultValue = new ValueDescriptor((ScriptValue2)GetArrayMethods(), BindingFlags2.AllForbidden);
    }

    static CustomFunctionElement() {
        functionDescriptor = new InternedText(StringDecoder2.GetString(1579485609));
    }

    private ArrayMethods GetArrayMethods() {
        ArrayMethods methods = functionArgs;
        return methods;
    }

    private void SetArrayMethods(ArrayMethods methods) {
        functionArgs = methods;
    }

    protected override void RegisterDescriptors() {
        ArgumentList properties = new ArgumentList(1, false);
        // The callback is registered with an arity of 1 and wrapped in a descriptor that is both
        // configurable and writable.
        properties[(CachedString)StringDecoder2.GetString(1579497939)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)new CallbackFunction(GetRealm(), StringDecoder2.GetString(1579497939), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(CheckViewType), 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable));
        SetOwnProperties(properties);
        ExportTable symbols = new ExportTable(1);
        // The symbol entry pairs a zero-arity callback with ScriptValue2.Undefined; the callback
        // returns whatever receiver it is invoked with.
        symbols[NameRegistry3.Builtin09] = new LinkedShape((ScriptValue2)new CallbackFunction(GetRealm(), StringDecoder2.GetString(1579498648), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetSelf), 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        SetOwnSymbols(symbols);
    }

    private static ScriptValue2 CheckViewType(ScriptValue2 thisValue, ScriptValue2[] args) {
        // Returns true only when the first argument is a PackedRecord4 or a LongArray; any other
        // value gives false.
        ScriptValue2 value = MfnArrayExtensions.ElementAt(args, 0);
        return (ScriptValue2)(value is PackedRecord4 || value is LongArray);
    }

    private static ScriptValue2 GetSelf(ScriptValue2 thisValue, ScriptValue2[] args) {
        return thisValue;
    }

    /// <summary>
    /// A plain call ends in ThrowNotAllowed; the Undefined return is reached only if that helper
    /// returns normally.
    /// </summary>
    public override ScriptValue2 ReportError(ScriptValue2 thisValue, ScriptValue2[] args) {
        ThrowHelper2.ThrowNotAllowed(contextState, StringDecoder2.GetString(1579510409));
        return ScriptValue2.Undefined;
    }

    public override ArrayObject Evaluate(ScriptValue2[] args, ScriptValue2 newTarget) {
        // An undefined newTarget marks a call made without construction, and it is rejected before
        // any argument is converted.
        if (BigNumberHelper.IsUndefined(newTarget)) {
            ThrowHelper2.ThrowNotAllowed(contextState, null);
        }
        ScriptValue2 lengthArg = MfnArrayExtensions.ElementAt(args, 0);
        ScriptValue2 optionsArg = MfnArrayExtensions.ElementAt(args, 1);
        // The length is converted before the second argument is read, so an error from the length
        // surfaces first.
        uint length = Checks.ToIndex(contextState, lengthArg);
        uint? maxLength = BigNumberHelper.ToOptionalLength(optionsArg);
        CountLimitedNode result = CreateBuffer(newTarget, length, maxLength);
        return result;
    }

    /// <summary>
    /// Item1 supplies the nullable value and Item2 the uint, and they are passed to the node in
    /// that order; state is not used.
    /// </summary>
    private static CountLimitedNode CreateLimitedNode(Context6 realm, ContextState state, Tuple<uint?, uint> limits) {
        CountLimitedNode node = new CountLimitedNode(realm, limits.Item1, limits.Item2);
        return node;
    }

    /// <summary>
    /// Fetches the ArrayMethods from the factory's config service and returns it typed as
    /// ArrayObject.
    /// </summary>
    private static ArrayObject GetDefaultMethods(ServiceFactory4 factory) {
        ArrayMethods methods = factory.GetConfigService().GetArrayMethods();
        return methods;
    }
}
