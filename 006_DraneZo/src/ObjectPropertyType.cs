/// <summary>
/// Script constructor object that reports length 1 and binds an OwnerHandle prototype, created in
/// the constructor before the prototype binding reads it. The static descriptor is built once from
/// a table string. GetPrototype fetches that prototype from a call target. CreateList ignores its
/// scope and state and returns a new ListValue for the context.
/// </summary>
internal sealed class ObjectPropertyType : ComponentBase
{
    private static readonly Descriptor descriptor;
    private OwnerHandle prototypeObject;

    internal ObjectPropertyType(BindingContext context, Scope scope, CallContext callContext, FunctionTable functions) : base(context, scope, descriptor)
    {
        sourceModel = callContext;
        SetPrototypeObject(new OwnerHandle(context, this, functions));
        lengthBinding = new Binding((ScriptValue) 1, ValueFlags.Configurable);
        prototypeBinding = new Binding(GetPrototypeObject(), ValueFlags.EnumerableSet | ValueFlags.WritableSet | ValueFlags.ConfigurableSet);
    }

    static ObjectPropertyType()
    {
        descriptor = new Descriptor(StringTable.Lookup(-1426215004));
    }

    private OwnerHandle GetPrototypeObject()
    {
        return prototypeObject;
    }

    private void SetPrototypeObject(OwnerHandle value)
    {
        prototypeObject = value;
    }

    private static ScriptObject GetPrototype(CallTarget2 target)
    {
        return target.GetObjectPropertyType().GetPrototypeObject();
    }

    private static ListValue CreateList(BindingContext context, Scope scope, object state)
    {
        return new ListValue(context);
    }
}
