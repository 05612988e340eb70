/*
 * Holds the members shared by boolean values: the constructor function and two native methods. One
 * method returns the primitive boolean and the other returns a true or false descriptor. Both go
 * through ValueOf, which accepts a raw boolean or a wrapping Call and rejects anything else with a
 * type error.
 */
using System;

internal sealed class BooleanFunctionTable : Call
{
    private Scope scope;
    private FunctionNode constructorFunction;

    internal BooleanFunctionTable(BindingContext context, Scope scope, FunctionNode constructorFunction, FunctionTable functionTable) : base(context, Arguments.False)
    {
        sourceModel = functionTable;
        this.scope = scope;
        this.constructorFunction = constructorFunction;
    }

    protected override void CreateDescriptors()
    {
        DescriptorSet descriptors = new DescriptorSet(3, false);
        descriptors[(PropertyKey)StringTable.Lookup(-1427970319)] = new Binding((ScriptValue)constructorFunction, ValueFlags.Configurable | ValueFlags.Writable | ValueFlags.EnumerableSet);
        // The lambda adapts ToText, which returns a Descriptor, to the ScriptValue-returning
        // delegate, so it gets the same receiver checks and errors as ValueOf.
        descriptors[(PropertyKey)StringTable.Lookup(-1427968981)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1427968981), new Func<ScriptValue, ScriptValue[], ScriptValue>((thisObject, arguments) => ToText(thisObject, arguments)), 0, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1427968377)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1427968377), new Func<ScriptValue, ScriptValue[], ScriptValue>(ValueOf), 0, ValueFlags.Configurable), true, false, true);
        SetDescriptors(descriptors);
    }

    private ScriptValue ValueOf(ScriptValue thisObject, ScriptValue[] arguments)
    {
        if (thisObject.Tag == ValueTag.Boolean)
        {
            return thisObject;
        }
        // A wrapper object is unwrapped through GetPrimitive, so raw and wrapped booleans give the
        // same result.
        Call call = thisObject as Call;
        if (call != null)
        {
            return call.GetPrimitive();
        }
        // Any other receiver raises a type error with no message; the Undefined return after it
        // only satisfies the method's return type.
        ErrorReporter.ThrowTypeError(scope, null);
        return ScriptValue.Undefined;
    }

    private Descriptor ToText(ScriptValue thisObject, ScriptValue[] arguments)
    {
        // Passes an empty argument list, because ValueOf reads only the receiver.
        if (((Arguments)ValueOf(thisObject, ArgumentHelper.Empty)).Value)
        {
            return Descriptor.True;
        }
        return Descriptor.False;
    }
}
