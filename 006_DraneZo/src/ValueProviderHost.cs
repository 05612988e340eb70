/*
 * Exposes a provider constant as a data property, together with a native method that unwraps the
 * receiver and a tag symbol. GetUnwrappedValue holds the only logic, and it accepts only
 * WrappedValue receivers.
 */
using System;

internal sealed partial class ValueProviderHost : BaseBinding
{
    internal ValueProviderHost(BindingContext context, Scope scope, ProviderConstant constant, FunctionTable functions)
        : base(context, scope)
    {
        this.sourceModel = functions;
        this.ConstantValue = constant;
    }

    protected override void RegisterValueOptions()
    {
        // The constant property is configurable and writable with its enumerable flag set, while
        // the method property is only configurable and writable.
        DescriptorSet properties = new DescriptorSet(5, false);
        properties[(PropertyKey)StringTable.Lookup(-1427970319)] = new Binding((ScriptValue)this.ConstantValue, ValueFlags.Configurable | ValueFlags.Writable | ValueFlags.EnumerableSet);
        properties[(PropertyKey)StringTable.Lookup(-1426198929)] = new Binding((ScriptValue)new NativeFunction(this.GetCurrentContext(), StringTable.Lookup(-1426198929), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetUnwrappedValue), 0, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable);
        this.SetProperties(properties);
        DescriptorBuilder symbols = new DescriptorBuilder(1);
        symbols[Keys.Tag] = new Binding((ScriptValue)StringTable.Lookup(-1426222062), new bool?(false), new bool?(false), new bool?(true));
        this.SetSymbolProperties(symbols);
    }

    private ScriptValue GetUnwrappedValue(ScriptValue thisObject, ScriptValue[] arguments)
    {
        // Any receiver that is not a WrappedValue raises a TypeError. The trailing null return is
        // reached only if ThrowTypeError returns.
        WrappedValue wrapped = (object)thisObject as WrappedValue;
        if ((ScriptValue)wrapped != (ScriptValue)null)
            return wrapped.Unwrap();
        ErrorReporter.ThrowTypeError(this.OwnerRealm, StringTable.Lookup(-1426198893));
        return (ScriptValue)null;
    }
}
