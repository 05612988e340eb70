/*
 * Script constructor object that reports length 1 and binds an OwnerHandle2 prototype built around
 * itself. Calling it as a plain function throws a TypeError. Construction reads a length index and
 * an optional maximum-length option and passes them to Allocate. DefineFunctions installs two
 * members: a static test for whether a value is a ListValue or ScalarValue, and a species getter
 * that returns its receiver. The static helpers CreateResult and GetPrototype build a ResultValue
 * from a (maximum length, length) pair and fetch the prototype from a call target.
 */
using System;

internal sealed partial class IntegerPropertyType : ComponentBase
{
    private static readonly Descriptor descriptor;
    private OwnerHandle2 prototypeObject;

    internal IntegerPropertyType(BindingContext context, Scope scope, CallContext callContext, FunctionTable functions) : base(context, scope, descriptor)
    {
        sourceModel = callContext;
        // The prototype must exist before prototypeBinding is created below, because that binding
        // reads it through GetPrototypeObject.
        SetPrototypeObject(new OwnerHandle2(context, this, functions));
        lengthBinding = new Binding((ScriptValue) 1, ValueFlags.Configurable);
        prototypeBinding = new Binding(GetPrototypeObject(), ValueFlags.EnumerableSet | ValueFlags.WritableSet | ValueFlags.ConfigurableSet);
    }

    static IntegerPropertyType()
    {
        descriptor = new Descriptor(StringTable.Lookup(-1426222092));
    }

    private OwnerHandle2 GetPrototypeObject()
    {
        return prototypeObject;
    }

    private void SetPrototypeObject(OwnerHandle2 value)
    {
        prototypeObject = value;
    }

    protected override void DefineFunctions()
    {
        var properties = new DescriptorSet(1, false);
        // The native function takes one declared parameter and is wrapped in a binding marked
        // configurable and writable.
        properties[(PropertyKey) StringTable.Lookup(-1426218098)] = new Binding(new Binding(new NativeFunction(GetRealm(), StringTable.Lookup(-1426218098), IsListOrScalar, 1, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable));
        SetProperties(properties);

        var symbols = new DescriptorBuilder(1);
        // The species symbol gets a computed binding whose native getter returns its this value;
        // the argument after the getter is left undefined.
        symbols[Keys.Species] = new ComputedBinding(new NativeFunction(GetRealm(), StringTable.Lookup(-1426218811), GetSelf, 0, ValueFlags.Configurable), ScriptValue.Undefined, ValueFlags.Configurable);
        SetSymbols(symbols);
    }

    private static ScriptValue IsListOrScalar(ScriptValue thisObject, ScriptValue[] arguments)
    {
        // Only the first argument is tested; any further arguments are ignored.
        ScriptValue value = ArgumentHelper.At(arguments, 0);
        return (ScriptValue) (value is ListValue || value is ScalarValue);
    }

    private static ScriptValue GetSelf(ScriptValue thisObject, ScriptValue[] arguments)
    {
        return thisObject;
    }

    public override ScriptValue Execute(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ErrorReporter.ThrowTypeError(realm, StringTable.Lookup(-1426196780));
        return ScriptValue.Undefined;
    }

    public override ScriptObject ResolveInstance(ScriptValue[] arguments, ScriptValue newTarget)
    {
        // Construction without a new target throws a TypeError that carries no message.
        if (ValueChecker.IsUndefined(newTarget))
        {
            ErrorReporter.ThrowTypeError(realm, null);
        }

        ScriptValue lengthArgument = ArgumentHelper.At(arguments, 0);
        ScriptValue options = ArgumentHelper.At(arguments, 1);
        // The first argument is converted to an unsigned index. The second argument supplies an
        // optional maximum length, which may be null.
        uint length = KeyResolver.ToIndex(realm, lengthArgument);
        uint? maxLength = ValueChecker.GetMaxLengthOption(options);
        return Allocate(newTarget, length, maxLength);
    }

    private static ResultValue CreateResult(BindingContext context, Scope scope, Tuple<uint?, uint> state)
    {
        // Item1 is the optional maximum length and Item2 is the length, and they are passed to
        // ResultValue in that order.
        return new ResultValue(context, state.Item1, state.Item2);
    }

    private static ScriptObject GetPrototype(CallTarget2 target)
    {
        return target.GetIntegerPropertyType().GetPrototypeObject();
    }
}
